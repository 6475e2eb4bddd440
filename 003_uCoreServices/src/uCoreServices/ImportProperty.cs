namespace uCoreServices
{
    /// <summary>
    /// Import options; SplitImportProperty is how imported photos are divided into events.
    /// </summary>
    public class ImportProperty
    {
        public enum SplitImportProperty
        {
            Day,
            Week,
            Gap_2,
            Gap_8,
            Folder,
            NoEvents
        }
    }
}
