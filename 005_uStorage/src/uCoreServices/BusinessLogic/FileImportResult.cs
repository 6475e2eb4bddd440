/*
 * Holds what importing one file produced: its bytes in memory, general and video metadata, a byte
 * array per face metadata entry, and an import time.
 */
using System.Collections.Generic;
using System.IO;

namespace uCoreServices.BusinessLogic
{
    public class FileImportResult
    {
        public MemoryStream MemoryStream { get; set; }

        public GraphicProcessor.MetaData_GeneralItem Metadata { get; set; }

        public GraphicProcessor.MetaData_VideoItem VideoMetadata { get; set; }

        public Dictionary<GraphicProcessor.MetaData_Face, byte[]> FaceChips { get; set; }

        public int ImportTime { get; set; }
    }
}
