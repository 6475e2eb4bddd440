/*
 * Declares two callback signatures that each take an ImportTask, plus enums for an import task's
 * run state and priority.
 */
using static uStorage.DB;
using uStorage.Data;
using uCoreServices;
using uCoreServices.Interfaces;

namespace uStorage.BackThreads.FileImporter {
    public delegate void CompletedDelegate(ImportTask task);
    public delegate void ProgressDelegate(ImportTask task);
    public enum ImportTaskState { WaitingToStart, Running, Completed }
    public enum ImportTaskPriority { Default, High, Low, }

}
