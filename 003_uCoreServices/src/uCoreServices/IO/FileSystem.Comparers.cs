using System.Collections.Generic;

namespace uCoreServices.IO
{
    public static partial class FileSystem
    {
        /// <summary>Orders files by their full path, without regard to case.</summary>
        public sealed class FileInfoExtComparer : IComparer<FAL.FileInfoExt>
        {
            public int Compare(FAL.FileInfoExt x, FAL.FileInfoExt y)
            {
                return string.Compare(x?.FullName, y?.FullName, System.StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
