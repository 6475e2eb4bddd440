using uStorage.Data;

namespace Calretec.BusinessLogic.FileImporter
{
    /// <summary>
    /// Track progress of importing single file within the task
    /// </summary>
    public class ImportTaskMiniProgress
    {
        /// <summary>
        /// Counts toward TotalCount for this one file; nothing here keeps it within that bound.
        /// </summary>
        public PictureFile File;
        public int TotalCount;
        public int DoneCount;
        public ImportTaskMini Task;
    }

}
