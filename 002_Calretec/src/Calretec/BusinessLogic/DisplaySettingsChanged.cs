/*
 * Record with an empty body and no members; only its type matters.
 */
namespace Calretec.BusinessLogic;

public record DisplaySettingsChanged
{
}
