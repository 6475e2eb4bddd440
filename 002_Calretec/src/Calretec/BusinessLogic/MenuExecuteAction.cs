/*
 * Record holding a single text value, compared by value like any record.
 */
using System;

namespace Calretec.BusinessLogic
{
    public record MenuExecuteAction(String text);
}
