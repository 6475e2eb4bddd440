using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GraphicProcessor.JpegProcessor;
using uCoreServices;
using uCoreServices.Enumerations;
using uStorage.Data;
using uStorage.ViewModel;
using uCoreServices.Interfaces;

// The export to disc (ExportActions.Action_ExportToDisc): the selected photos are copied, or
// resized and converted to JPEG, into a folder chosen in ExportPhotosForm.
sealed partial class ExportActions
{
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
			bool toJpeg = ToJpeg(picture, options, convert);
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

	/// <summary>
	/// The people menu's export (frmExportPhotos' start): the photos the chosen people (or faces)
	/// appear in are copied into the folder, resized as asked; with the form's CutFaces set, each
	/// face's stored clip is written instead.
	/// </summary>
	internal static void ExportPeople(List<uPhoto.Controls.ThumbInfo> chosen, string destination, Calretec.UI.frmExportPhotos form, JpegResizeOptions options, bool convert)
	{
		List<FaceViewModel> faces = new List<FaceViewModel>();
		using (new uStorage.DBSessionRead(uStorage.DB.DBInstance))
		{
			foreach (IThumbObject obj in chosen.Select(x => x.DBObject))
			{
				if (obj is FaceViewModel face)
					faces.Add(face);
				else if (obj is Person person)
					faces.AddRange(uStorage.DB.DBInstance.Executor.Faces_PersonGetAllFaces(person, false));
			}
		}
		List<PictureFile> pictures = faces.Select(x => x.File).Where(x => x != null).Distinct().ToList();
		form.Init_Progress(form.CutFaces ? faces.Count : pictures.Count);
		int done = 0;
		if (form.CutFaces)
		{
			foreach (FaceViewModel face in faces)
			{
				using Stream clip = uStorage.DB.DBInstance.Executor.Thumbnails_FaceGet(face.ObjID);
				if (clip != null)
				{
					using FileStream target = File.Create(FreeName(Path.Combine(destination, (face.Person?.GetName() ?? "face") + ".jpg")));
					clip.CopyTo(target);
				}
				form.ReportProgress(++done);
			}
			return;
		}
		foreach (PictureFile picture in pictures)
		{
			string source = picture.FullFilePath;
			bool toJpeg = ToJpeg(picture, options, convert);
			string resized = toJpeg ? JpegResize.ResizeAndSavePhoto(picture, options, false) : null;
			if (File.Exists(resized ?? source))
			{
				string target = FreeName(Path.Combine(destination, resized != null ? Path.GetFileNameWithoutExtension(source) + ".jpg" : Path.GetFileName(source)));
				File.Copy(resized ?? source, target);
				if (resized != null)
					File.Delete(resized);
			}
			form.ReportProgress(++done);
		}
	}

	/// <summary>A photo is written as JPEG when resized, or when it is a RAW/HEIC file and convert is set; a video never.</summary>
	private static bool ToJpeg(PictureFile picture, JpegResizeOptions options, bool convert)
	{
		return !(picture is IVideoFile) && (!options.Original || (convert && picture.PictureFormat is BinaryFormat.Raw or BinaryFormat.Heic or BinaryFormat.HeifGroup));
	}

	/// <summary>The path when it is free, else "name (2).ext", "name (3).ext", ... the first that does not exist.</summary>
	private static string FreeName(string path)
	{
		if (!File.Exists(path))
			return path;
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
