/*
 * Background job that compares each picture record with its file on disk and refreshes stale data.
 * For each item it asks the database executor what changed. A changed image file regenerates the
 * thumbnail and metadata, while a changed sidecar alone re-reads metadata through a graphics
 * command and updates the indexes.
 */
using uCoreServices;
using uCoreServices.Jobs;
using uStorage;
using uStorage.Data;
using uStorage.Command;
using static uStorage.DB;
using GraphicProcessor;
using uCoreServices.FAL;
using uPhoto;
using Calretec.BusinessLogic;
using uCoreServices.Interfaces;

internal sealed class FileChangeScanJob : ItemsJob<PictureFile>
{
	public override string ClassName()
	{
		return "ThumbRenewJob";
	}
	public override JobLevel Level
	{
		get { return JobLevel.Background; }
	}

	protected override string WaitingName
	{
		get { return uPhoto.TR.Jobs.Scan_images_for_changes; }
	}

	protected override bool OnStarting()
	{
		base.msName = uPhoto.TR.Jobs.Scan_images_for_changes;
		return true;
	}

	protected override void ProcessItem(PictureFile pf)
	{
		FileInfoExt file = new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pf));

		FileChanges result = DBInstance.Executor.Check_LastWriteTimeOfFile_IsChanged(pf);
		if (result.Any == false)
		{
			return;
		}

		// The image-file branch wins, and the sidecar branch runs only when the image itself is
		// unchanged.
		if (result.FileChanged)
		{
			var fir = DBToBusinessLogic.RecreateThumbnailAndMetadata(file);
			// A null result leaves the record as it was, and no command is sent.
			if (fir != null)
				DBInstance.ExecCommand(new PictureFile_RecreateThumbAndMetadata(pf, file, fir));
		}
		else if (result.SidecarChanged)
		{
			GraphicCmd_ReadMetadaSidecar _c = new GraphicCmd_ReadMetadaSidecar
			{
				Input = new GraphicCmd_ReadMetadaSidecar.InputParams { FilePath = DBInstance.Executor.Pic_FullFilePath(pf) }
			};
			GraficCmdManager.PutCMD(_c);
			// Only a successful read updates the indexes; any other result code leaves the record
			// untouched.
			if (_c.Result == GraphicProcessor.Commands.ResultCode.Succesfull)
				DBInstance.ExecCommand(new PictureFile_UpdateIndexes(pf, _c.Output.Metadata));
		}
	}
}
