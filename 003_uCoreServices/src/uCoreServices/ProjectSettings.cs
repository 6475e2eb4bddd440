namespace uCoreServices
{
    /// <summary>
    /// The library's project settings, one section a part of the program; AppSettings reads and
    /// writes it as JSON beside the program. A new instance holds every section with its defaults.
    /// </summary>
    public class ProjectSettings
    {
        public Settings_MainWindow MainWindow = new Settings_MainWindow();

        public Settings_ThumbViewer ThumbViewer = new Settings_ThumbViewer();

        public Settings_TreePanel TreePanel = new Settings_TreePanel();

        public Settings_InfoPanel InfoPanel = new Settings_InfoPanel();

        public Settings_ViewAndSorting ViewAndSorting = new Settings_ViewAndSorting();

        public Settings_Protection Protection = new Settings_Protection();

        public Settings_DB DB = new Settings_DB();

        public Settings_Identity Identity = new Settings_Identity();

        public Settings_Keywords Keywords = new Settings_Keywords();

        public Settings_ApplicationsToEdit ApplicationsToEdit = new Settings_ApplicationsToEdit();

        public Settings_ImageProcessing ImageProcessing = new Settings_ImageProcessing();

        public Settings_Hints Hints = new Settings_Hints();

        public Settings_Family Family = new Settings_Family();

        public Settings_ShareEvents ShareEvents = new Settings_ShareEvents();

        public Settings_Tracking TrackingFolders = new Settings_Tracking();

        public Settings_LibraryBackup LibraryBackup = new Settings_LibraryBackup();

        public Settings_GpxTracks GpxTracks = new Settings_GpxTracks();
    }
}
