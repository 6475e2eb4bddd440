/*
 * Moves the picture files behind a selection of thumbnails into one target folder and updates
 * their database records. OnStarting resolves the context's folder to a FirstPath, creating the
 * database entry if needed, and opens its directory. ProcessItem then handles each thumb in turn,
 * and OnFinishing marks the context as loaded and invokes its SelectionChanged callback.
 */
using System.Collections.Generic;
using uCoreServices.FAL;
using uCoreServices.Interfaces;
using uCoreServices.IO;
using uCoreServices.Jobs;
using uPhoto;
using uStorage;

internal sealed class MoveFolderJob : ItemsJob<IThumbObject>
{
    public MoveFolderJob()
    {
        // Handles one item at a time, so each name check and move finishes before the next file
        // looks at the same folder.
        base.Parallelism = 1;
    }

    public override string ClassName()
    {
        return "PicturesMover";
    }

    protected override string WaitingName
    {
        get
        {
            return TR.Jobs.MoveFolder;
        }
    }

    protected override IEnumerable<IThumbObject> GetItems()
    {
        return this.Context.Thumbs;
    }

    protected override bool OnStarting()
    {
        this.msName = TR.Jobs.MoveFolder;
        uStorage.Data.FirstPath firstPath = this.Context.Folder.Object as uStorage.Data.FirstPath;
        this.targetFirstPath = firstPath;
        // The folder object may be a plain path. Its text, with trailing backslashes removed (so
        // D:\Photos\ becomes D:\Photos), is ensured as a FirstPath inside a write session and then
        // written back into the context.
        if (this.targetFirstPath == null)
        {
            string path = this.Context.Folder.Object.ToString().TrimEnd(new char[] { '\\' });
            using (new DBSessionWrite(DB.DBInstance))
            {
                this.targetFirstPath = DB.DBInstance.Executor.EnsureFirstPath(path);
            }

            this.Context.Folder.Object = this.targetFirstPath;
        }

        this.targetDirectory = new DirectoryInfoExt(this.targetFirstPath.Path);
        // Returns false when the target directory does not exist on disk.
        return this.targetDirectory.Exists;
    }

    protected override void ProcessItem(IThumbObject thumbObject)
    {
        uStorage.Data.PictureFile pictureFile;
        // Accepts either a PictureFile or the File of a FaceViewModel; any other thumb, or a face
        // without a file, is skipped.
        if ((pictureFile = thumbObject as uStorage.Data.PictureFile) == null)
        {
            uStorage.ViewModel.FaceViewModel faceViewModel = thumbObject as uStorage.ViewModel.FaceViewModel;
            pictureFile = faceViewModel?.File;
        }

        if (pictureFile == null)
        {
            return;
        }

        using (new FilesystemWrite("ProcessItem"))
        {
            FileInfoExt fileInfoExt = new FileInfoExt(DB.DBInstance.Executor.Pic_GetFileFirstPath(pictureFile));
            // A source file that is missing on disk is skipped without an error.
            if (!fileInfoExt.Exists)
            {
                return;
            }

            string getFileSecondPath = pictureFile.GetFileSecondPath;
            FileInfoExt fileInfoExt2 = new FileInfoExt(FileSystem.PathCombine(this.targetDirectory.FullName, getFileSecondPath));
            // When the name is already taken, suffix numbers 1 to 999 are tried in order and the
            // first free name is used; if all of them are taken, the file stays where it is.
            if (fileInfoExt2.Exists)
            {
                int num = 1;
                string text = getFileSecondPath;
                int num2 = text.LastIndexOf('.');
                string text2 = text.Substring(num2, text.Length - num2);
                string text3 = text.Substring(0, num2);
                while (num < 1000)
                {
                    fileInfoExt2 = new FileInfoExt(FileSystem.PathCombine(this.targetDirectory.FullName, text3 + "_" + num + " (" + text2));
                    if (!fileInfoExt2.Exists)
                    {
                        break;
                    }

                    num++;
                }

                if (num >= 1000)
                {
                    return;
                }
            }

            // The file is moved before the records change, so if the move throws, the database
            // still points at the old location.
            uCoreServices.FAL.FAL.MoveFile(fileInfoExt.FullName, fileInfoExt2.DirectoryName, fileInfoExt2.Name);
            pictureFile.SetFirstPath(this.targetFirstPath);
            DB.DBInstance.ExecCommand(new uStorage.Command.PictureFile_ReplaceConstraint(pictureFile, fileInfoExt2.Name));
            // The stored name is the new file name without its last extension; for example,
            // IMG_0042.jpg gives IMG_0042.
            string text4 = fileInfoExt2.Name.Substring(0, fileInfoExt2.Name.LastIndexOf('.'));
            new uStorage.Command.DbPhysical_SetName(pictureFile, text4).Execute();
        }
    }

    protected override void OnFinishing()
    {
        this.Context.IsLoaded = true;
        // Copied to a local so that the null test and the call use the same delegate; the job
        // itself is passed as the sender.
        var selectionChanged = this.Context.SelectionChanged;
        if (selectionChanged == null)
        {
            return;
        }

        selectionChanged(this, this.Context);
    }

    internal FolderSelectionState Context;

    private uStorage.Data.FirstPath targetFirstPath;

    private DirectoryInfoExt targetDirectory;
}
