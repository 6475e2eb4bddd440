using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GraphicProcessor.JpegProcessor;
using uCoreServices;
using uStorage.Data;

// The export to disc (ExportActions.Action_ExportToDisc): the selected photos are copied, or
// resized and converted to JPEG, into a folder chosen in ExportPhotosForm.
sealed partial class ExportActions
{
	private static readonly string[] RawAndHeic = { ".heic", ".heif", ".cr2", ".cr3", ".nef", ".arw", ".dng", ".orf", ".rw2", ".raf", ".pef", ".srw" };

	/// <summary>Exports the selection; onlyPhotos leaves out the files of selected albums and events.</summary>
	internal static void ExportFiles(bool onlyPhotos)
	{
		List<PictureFile> pictures = ActionHandlers.ConvertToPictureFileList(DataContext.Instance.Selection, onlyPhotos);
		if (pictures.Count == 0)
			return;
		long totalSize = pictures.Select(p => p.FullFilePath).Where(File.Exists).Sum(path => new FileInfo(path).Length);
		using ExportPhotosForm form = new ExportPhotosForm();
		form.Setup(pictures.Count, totalSize, (destination, f, options, convert) => ExportJob(pictures, destination, f, options, convert), (_, _) => { });
		form.ShowDialog();
	}

	/// <summary>
	/// Copies each file into the destination; a resize size other than the original, or a RAW/HEIC
	/// file with convert set, is written as JPEG. An existing target asks what to do.
	/// </summary>
	private static void ExportJob(List<PictureFile> pictures, string destination, ExportPhotosForm form, JpegResizeOptions options, bool convert)
	{
		FileExportQuestionForm.FileExportChoice? always = null;
		foreach (PictureFile picture in pictures)
		{
			if (form.isStopped)
				return;
			string source = picture.FullFilePath;
			if (!File.Exists(source))
				continue;
			bool isVideo = picture is uCoreServices.Interfaces.IVideoFile;
			bool toJpeg = !isVideo && (!options.Original || (convert && RawAndHeic.Contains(Path.GetExtension(source).ToLowerInvariant())));
			string name = toJpeg ? Path.GetFileNameWithoutExtension(source) + ".jpg" : Path.GetFileName(source);
			string target = Path.Combine(destination, name);
			if (File.Exists(target))
			{
				FileExportQuestionForm.FileExportChoice choice = always ?? (FileExportQuestionForm.FileExportChoice)form.Invoke(() =>
				{
					using FileExportQuestionForm question = new FileExportQuestionForm(target);
					if (question.ShowDialog(form) != DialogResult.OK)
						return FileExportQuestionForm.FileExportChoice.Cancel;
					if (question.ApplyToOthers)
						always = question.Choice;
					return question.Choice;
				});
				if (choice == FileExportQuestionForm.FileExportChoice.Cancel)
					return;
				if (choice == FileExportQuestionForm.FileExportChoice.Skip)
					continue;
				if (choice == FileExportQuestionForm.FileExportChoice.KeepBoth)
					target = FreeName(target);
			}
			try
			{
				if (toJpeg)
				{
					string resized = JpegResize.ResizeAndSavePhoto(picture, options, false);
					if (resized == null)
						continue;
					File.Copy(resized, target, true);
					File.Delete(resized);
				}
				else
				{
					File.Copy(source, target, true);
				}
			}
			catch (Exception ex)
			{
				uCoreServices.Logger.Logger.Append("Export " + source + " " + ex.Message);
			}
			form.ReportProgress(name);
		}
	}

	/// <summary>"name (2).ext", "name (3).ext", ... the first that does not exist.</summary>
	private static string FreeName(string path)
	{
		string folder = Path.GetDirectoryName(path);
		string stem = Path.GetFileNameWithoutExtension(path);
		string ext = Path.GetExtension(path);
		for (int i = 2; ; i++)
		{
			string candidate = Path.Combine(folder, stem + " (" + i + ")" + ext);
			if (!File.Exists(candidate))
				return candidate;
		}
	}
}
