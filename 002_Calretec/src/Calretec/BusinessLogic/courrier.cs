/*
 * Declares positional records for keyword search and edit events and for job status changes; each
 * carries only the values in its parameters.
 */
using Calretec.UI.Keywords;
using uCoreServices.Jobs;

namespace Calretec.BusinessLogic
{
    #region Keywords

    public record KeywordSearchTextChanged(string text);
    public record KeywordAddKeywords(string text);
    public record KeywordClick(KeywordInfo key, bool IsShiftPressed);
    /// <summary>
    /// Records without parameters hold no data, so any two instances compare equal.
    /// </summary>
    public record KeywordSwitchToEdit();
    public record KeywordSwitchToSearch();
    #endregion

    #region Jobs

    public record JobStatusAdd(Job Job);
    public record JobStatusDelete(Job Job);
    public record JobStatusRefresh();

    #endregion
}
