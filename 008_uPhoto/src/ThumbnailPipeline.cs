/*
 * Builds a TPL Dataflow import pipeline once, in the static constructor. ThumbInfo items posted to
 * ThumbInputBlock are expanded into the picture files their DBInfo search returns. Those files are
 * buffered and given metadata by a reader picked from the file extension. Each finished file is
 * then sent as an ImportState action through MessageRelay. Completion propagates along every link,
 * so completing ThumbInputBlock eventually completes the final block.
 */
using System.IO;
using System.Threading.Tasks.Dataflow;
using uCoreServices;
using uCoreServices.FAL;
using uPhoto;
using uPhoto.Controls;
using uPhoto.Tasks;
using uStorage.BusinessLogic;
using uStorage.Data;

internal sealed class ThumbnailPipeline
{
    internal static AlbumImportScheduler LiveAlbumUpdater;
    internal static ScheduledScanJob ScheduledScan;
    internal static readonly BufferBlock<ThumbInfo> ThumbInputBlock;

    static ThumbnailPipeline()
    {
        ThumbInputBlock = new BufferBlock<ThumbInfo>();

        // Up to 16 file searches and 8 metadata reads run in parallel. The final ActionBlock keeps
        // the default parallelism of 1, so messages are sent one at a time.
        var optsImporter = new ExecutionDataflowBlockOptions
        {
            MaxDegreeOfParallelism = 16
        };

        var optsTransformer = new ExecutionDataflowBlockOptions
        {
            MaxDegreeOfParallelism = 8
        };

        // One ThumbInfo can yield zero or many files, and an empty result sends nothing
        // downstream.
        var importerTransformManyBlock = new TransformManyBlock<ThumbInfo, PictureFile>(t =>
        {
            var files = t.DBInfo.NewImportFileSearch();
            return files;
        }, optsImporter);

        var importerBufferBlock = new BufferBlock<PictureFile>();

        var importerTransformBlock = new TransformBlock<PictureFile, PictureFile>(dbpafy =>
        {
            // The extension is upper-cased before matching, so ".mp4" and ".MOV" reach the
            // video metadata readers.
            switch (Path.GetExtension(dbpafy.FileName)?.ToUpperInvariant())
            {
                case".MP4":
                    var apFF = ProcessMedia_mp4.NewInstance(dbpafy.FileName);
                    var bb = apFF.loadMD(dbpafy);

                    return bb;

                case ".MOV":
                    var apFF2 = ProcessMedia_ffmpeg.NewInstance(dbpafy.FileName);
                    var bb2 = apFF2.loadMD(dbpafy);

                    return bb2;

                // .JPG shares the default branch, so every other extension, and a name with none,
                // goes to the folder image reader. That branch casts to PictureFileParent and
                // stores loadMD's result in isOK.
                case ".JPG":
                default:
                    var mdfi = MetaDataFolderImage.NewInstance(dbpafy.FileName);
                    var mdex = (dbpafy as PictureFileParent).NewTempMetaData();

                    mdex.isOK = mdfi.loadMD(mdex);

                    (dbpafy as PictureFileParent).ConvertTempMetaData(mdex);

                    return dbpafy;
            }
        }, optsTransformer);

        var actionOptions = new ActionBlock<PictureFile>(doneItem =>
        {
            // This code could be slow for the User Interface
            MessageRelay.MessageSend((new ImportState(doneItem)).GetBusinessLogicAction());
        });

        var linkOptions = new DataflowLinkOptions { PropagateCompletion = true };
        ThumbInputBlock.LinkTo(importerTransformManyBlock, linkOptions);
        importerTransformManyBlock.LinkTo(importerBufferBlock, linkOptions);
        importerBufferBlock.LinkTo(importerTransformBlock, linkOptions);
        importerTransformBlock.LinkTo(actionOptions, linkOptions);
    }
}
