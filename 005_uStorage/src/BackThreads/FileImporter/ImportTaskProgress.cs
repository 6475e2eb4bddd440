/*
 * Progress of a task: files done out of total, plus the last imported result.
 */
using System;
using uStorage.Data;

namespace uStorage.BackThreads.FileImporter
{
    public class ImportTaskProgress
    {
        public Object ProcessedObject;
        public int TotalCount;
        public int DoneCount;
    }
}
