/*
 * Describes one batch import job: its input file paths, the pictures it produced, its state and
 * priority, the callbacks the worker thread fires, and its latest progress.
 */
using System;
using System.Collections.Generic;
using uStorage.Data;
using static uCoreServices.FileImporter;

namespace uStorage.BackThreads.FileImporter
{
    public class ImportTask
    {
        public List<String> Input_Files;
        /// <summary>
        /// Filled by the worker thread, which replaces it with a new list each time the task runs.
        /// </summary>
        public List<PictureFile> Output_PictureFiles;
        
        public ImportTaskState State;
        public ImportTaskPriority Priority;
        public ImportConditions Conditions;

        public CompletedDelegate CompletedHandler;
        public ProgressDelegate ProgressHandler;

        public Object Importer;
        public object Tag;
        public ImportTaskProgress Progress;
    }
    public class ImportConditions
    {
    }
}
