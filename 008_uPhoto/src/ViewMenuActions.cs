internal sealed partial class ViewMenuActions
{
    /// <summary>
    /// Flips the title display flag. The flag is toggled before Menu_ProcessViewChange so the
    /// refresh reads the new value.
    /// </summary>
    internal static void Action_Menu_Title()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.Title = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Title;
        ViewChangeHandler.Menu_ProcessViewChange();
    }
    /// <summary>
    /// Uses the same toggle-then-refresh pattern for keywords, so calling it twice restores the
    /// original setting.
    /// </summary>
    internal static void Action_Menu_Keywords()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.Keywords = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Keywords;
        ViewChangeHandler.Menu_ProcessViewChange();
    }
    /// <summary>
    /// Toggles whether file names show their extension, then reprocesses the view.
    /// </summary>
    internal static void Action_Menu_ShowFileExtension()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.ShowFileExtension = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.ShowFileExtension;
        ViewChangeHandler.Menu_ProcessViewChange();
    }
    /// <summary>
    /// Flips the timestamp display flag in ViewAndSorting and refreshes.
    /// </summary>
    internal static void Action_Menu_Timestamp()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.Timestamp = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Timestamp;
        ViewChangeHandler.Menu_ProcessViewChange();
    }
    /// <summary>
    /// Flips the description display flag, then refreshes.
    /// </summary>
    internal static void Action_Menu_Description()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.Description = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Description;
        ViewChangeHandler.Menu_ProcessViewChange();
    }

    /// <summary>
    /// Toggles the face box overlay, followed by the shared refresh.
    /// </summary>
    internal static void Action_Menu_FaceBoxes()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes;
        ViewChangeHandler.Menu_ProcessViewChange();
    }

    /// <summary>
    /// Switches the display of full people names on or off, then refreshes the view.
    /// </summary>
    internal static void Action_Menu_FullPeopleNames()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.FullPeopleNames = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.FullPeopleNames;
        ViewChangeHandler.Menu_ProcessViewChange();
    }

    /// <summary>
    /// Flips the Ratings flag in ViewAndSorting, then reprocesses the view like the other menu
    /// actions.
    /// </summary>
    internal static void Action_Menu_ShowRating()
    {
        uCoreServices.Settings.ProjectSettings.ViewAndSorting.Ratings = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Ratings;
        ViewChangeHandler.Menu_ProcessViewChange();
    }
}
