/*
 * Declares a four-outcome result enum, an Array-taking callback type and a three-value mode;
 * Success is zero, so it is the default.
 */
using System;

internal enum OperationResult
{
    Success,
    Cancelled,
    ValidationError,
    OperationError,
}

namespace Calretec.Models
{
public delegate void Delegate_ImportFiles(Array arr);

public enum FamilyMode
{
Family,
History,
Holidays
}
}
