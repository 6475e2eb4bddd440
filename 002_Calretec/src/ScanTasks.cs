/*
 * Asynchronous scanning operations built on AsyncOperationBase: one for shell objects, one for a
 * folder's files with enumeration progress, and one for subdirectories. Each keeps its inputs and
 * results in private instances of its own nested holder classes. TaskCallback receives an
 * operation typed as the base class, so a handler has to cast to reach a specific task type.
 */
using System.Collections.Generic;
using Microsoft.WindowsAPICodePack.Shell;
using uCoreServices.FAL;
using uCoreServices.IO;

internal delegate void TaskCallback(AsyncOperationBase operation);

internal sealed class ShellObjectsTask : AsyncOperationBase
{
    private ShellObjectBatch batch;

    public sealed class ShellObjectBatch
    {
        public List<ShellObject> Objects;
    }
}

internal sealed class FolderScanTask : AsyncOperationBase
{
    private FolderScanState state;
    private FileListHolder fileList;

    public sealed class FileListHolder
    {
        public List<FileInfoExt> Files;
    }

    public sealed class FolderScanState
    {
        public DirectoryInfoExt Directory;
        public string Path;
        public FilesEnumerationProgress Progress;
    }
}

internal sealed class DirectoryScanTask : AsyncOperationBase
{
    private DirectoryHolder directory;
    private DirectoryListHolder directoryList;

    public sealed class DirectoryListHolder
    {
        public List<DirectoryInfoExt> Directories;
    }

    public sealed class DirectoryHolder
    {
        public DirectoryInfoExt Directory;
    }
}
