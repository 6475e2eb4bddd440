/*
 * Keeps live albums in step with the folders named in their conditions. A schedule started by
 * Start calls CheckAlbumsContent, which goes through the live albums and uses UpdateLiveAlbum to
 * compare each folder scan with the album's stored pictures. Pictures whose files are gone are
 * deleted at once, and new or changed files are queued as one import task on the shared
 * ImportScope; FileImporter_Completed then attaches the imported pictures and publishes an update
 * notification. UpdateLiveAlbumManual runs the same comparison on demand with a private scope
 * finished by FileImporter_LongimportingComplemented, or only hooks handlers onto an import
 * already running for the album. TasksInWork, under its own lock, and the static IDsDeletedAlbums
 * list are shared by all these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Notifications;
using Calretec.UI.Jobs;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;
using uCoreServices.Logger;
using FluentScheduler;
using uPhoto.UIState;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.Command;
using FileImporter = Calretec.BusinessLogic.FileImporter;

namespace Calretec.Jobs
{

	/// <summary>
	/// Класс-обновления живых альбомов.
	/// Ищет изменения в папках описанных в его условиях, и если есть изменения обновляет живой альбом.
	/// </summary>
	public class LiveAlbum_Updater
	{
		/// <summary>
		/// Checked at the start of a pass and before each album, so Stop makes a running pass skip
		/// the albums it has not reached yet.
		/// </summary>
		private bool Stoped = false;
		private readonly FileImporter.ImportScopeMini ImportScope;
		/// <summary>
		/// Maps each queued task to its album; an album present as a value counts as importing.
		/// Entries are added before queuing and removed by the completion handlers.
		/// </summary>
		private readonly Dictionary<FileImporter.ImportTaskMini, LiveAlbum> TasksInWork;
		private readonly Schedule jobRun;
		/// <summary>
		/// Static, so AwareOfDeletedAlbum needs no instance; within this class ids are only ever
		/// added, so a marked album stays skipped for the life of the process.
		/// </summary>
		private readonly static List<int> IDsDeletedAlbums = new List<int>();
		/// <summary>
		/// Used by every sleep in a pass; a cancelled wait throws, and the empty catch blocks turn
		/// that into an early end of the sleep.
		/// </summary>
		private readonly static System.Threading.CancellationTokenSource ParallelWorkToken = new System.Threading.CancellationTokenSource();

		/// <summary>
		/// While true, each scheduled pass only sleeps 14 seconds and scans nothing.
		/// </summary>
		private bool pause = false;
		public bool Pause
		{
			get
			{
				return pause;
			}
			set
			{
				pause = value;
			}
		}


		public LiveAlbum_Updater()
		{
			TasksInWork = new Dictionary<FileImporter.ImportTaskMini, LiveAlbum>();
			ImportScope = new FileImporter.ImportScopeMini();
			// Schedules JobRun_Execute every second; nothing runs until Start is called.
			jobRun = new Schedule(JobRun_Execute, run => run.Every(1).Seconds());
		}

		public void Stop()
		{
			// Set before stopping the scope and schedule so a pass already in its album loop stops
			// taking further albums.
			Stoped = true;

			ImportScope.Stop();
			jobRun.Stop();
		}

		public void Start()
		{
			Stoped = false;

			ImportScope.Start();
			jobRun.Start();
		}

		/// <summary>
		/// Marks an album so passes skip it and its pending import finishes without saving
		/// anything; adding the same id twice is harmless because only Contains is checked.
		/// </summary>
		public static void AwareOfDeletedAlbum(int id)
		{
			lock (IDsDeletedAlbums)
			{
				IDsDeletedAlbums.Add(id);
			}
		}

		private void CheckAlbumsContent()
		{
			if (Stoped)
				return;

			if (Pause)
			{
				try
				{
					Task.Delay(14000, ParallelWorkToken.Token).Wait(ParallelWorkToken.Token);
				}
				catch { }

				return;
			}

			List<LiveAlbum> albums = null;

			// The read session covers only fetching the list; the loop and its per-album checks
			// run outside it.
			using (new DBSessionRead(uStorage.DB.DBInstance))
				albums = DB.DBInstance.Executor.LiveAlbums;

			Job_Diagnostic.Log("LiveAlbum_Updater.CheckAlbumsContent...");

			foreach (LiveAlbum album in albums)
			{
				if (Stoped)
					break;

				// Если пользователь удалил живой альбом, то внутренняя логика удаления альбома ещё не срабатывает для
				// этого живого альбома - он продолжает числиться в Executor.LiveAlbums.
				// Поэтому пришлось сделать проверку.
				lock (IDsDeletedAlbums)
				{
					if (IDsDeletedAlbums.Contains(album.ObjID))
						continue;
				}

				bool deleted = false;
				// Re-reads the list for each album to learn whether it was removed after the pass
				// began.
				using (new DBSessionRead(uStorage.DB.DBInstance))
					deleted = !(DB.DBInstance.Executor.LiveAlbums.Contains(album));

				// A removed album ends the whole pass, not just this album; the remaining albums
				// wait for the next pass.
				if (deleted)
					break;

				bool inWork;
				// An album that still has a task in TasksInWork is skipped, so this pass never
				// queues a second task for it.
				lock (TasksInWork)
					inWork = TasksInWork.Values.Contains(album);
				if (!inWork)
				{
					UpdateStates states = null;
					try
					{
						states = UpdateLiveAlbum(album);
					}
					catch (System.Exception ex)
					{
						Logger.Append("LiveAlbum_Updater.CheckAlbumsContent: " + ex.ToString());
						// Rethrown after logging, so one failing album ends the pass and later
						// albums are not checked.
						throw;
					}

					// Deletion is done right away and does not wait for the import.
					if (states.PictureFilesForDelete.Count > 0)
						DB.DBInstance.ExecCommand(new PictureFileParent_DelPictureFiles(
							states.PictureFilesForDelete, album));

					if ((states.NewFiles.Count > 0) || (states.ChangedPictures.Count > 0))
					{
						Job_Diagnostic.Log($"LiveAlbum_Updater.CheckAlbumsContent: Обновление альбома {album.ObjID}");
						UIState.Instance.UpdatingLiveAlbums.Add(album);

						// SetCount gives the list Count null slots so its backing span can be
						// written directly: NewFiles are copied first, then ChangedPictures. For 3
						// new and 2 changed files, Count is 5, new files go to slots 0–2 and
						// changed ones to 3–4.
						int Count = states.NewFiles.Count + states.ChangedPictures.Count;
						List<string> FilesForImport = new List<string>(Count);
						CollectionsMarshal.SetCount(FilesForImport, Count);
						Span<string> SpanFilesForImport = CollectionsMarshal.AsSpan(FilesForImport);
						int CopiedItems_Offset = 0;

						Span<string> part1 = CollectionsMarshal.AsSpan(states.NewFiles);
						part1.CopyTo(SpanFilesForImport.Slice(CopiedItems_Offset, part1.Length));
						CopiedItems_Offset += part1.Length;

						Span<string> part2 = CollectionsMarshal.AsSpan(states.ChangedPictures);
						part2.CopyTo(SpanFilesForImport.Slice(CopiedItems_Offset, part2.Length));
						CopiedItems_Offset += part2.Length;

						// Only CompletedHandler is set here; UpdateLiveAlbumManual may attach a
						// ProgressHandler later.
						var task = new FileImporter.ImportTaskMini()
						{
							Input_Files = FilesForImport,
							CompletedHandler = (task) => FileImporter_Completed(task),
							Tag = states,
						};

						lock (TasksInWork)
							TasksInWork.Add(task, album);

						ImportScope.Enqueue(task);
					}
				}
			}

			try
			{
				// After a 15 second pause, the pass polls every second until the shared scope has
				// no running task, so it does not return while an import from ImportScope is
				// running.
				Task.Delay(15000, ParallelWorkToken.Token).Wait(ParallelWorkToken.Token);
			}
			catch { }

			// Ожидание завершения задач.
			while (ImportScope.RunningTask != null)
			{
				try
				{
					Task.Delay(1000, ParallelWorkToken.Token).Wait(ParallelWorkToken.Token);
				}
				catch { }

			}
		}

		/// <summary>
		/// Промежуточно-дополнительное событие доабвления файла в фоне.
		/// </summary>
		private void FileImporter_Progress(FileImporter.ImportTaskMiniProgress progress)
		{
			// The task must still be in TasksInWork; the indexer throws if it is not.
			LiveAlbum album;
			lock (TasksInWork)
				album = TasksInWork[progress.Task];
			Messages.Instance.Publish(new Notification_LiveAlbum_PictureAdded()
			{
				Album = album,
				Progress = progress
			});
		}

		/// <summary>
		/// Конечное событие добавления файла / файлов в фоне.
		/// </summary>
		private void FileImporter_Completed(FileImporter.ImportTaskMini task)
		{
			LiveAlbum LiveAlbum;
			lock (TasksInWork)
				LiveAlbum = TasksInWork[task];
			Job_Diagnostic.Log("LiveAlbum_Updater.FileImporter_Completed: Завершено обновление альбома: " + LiveAlbum.Name + "," + LiveAlbum.ObjID.ToString());
			// The task is removed before the deleted-album check, so it is released even when
			// nothing is saved.
			lock (TasksInWork)
				TasksInWork.Remove(task);

			ImportScope.RemoveCompleted(task);

			// For a deleted album only the UI flag is cleared; the imported pictures are not
			// stored.
			lock (IDsDeletedAlbums)
			{
				if (IDsDeletedAlbums.Contains(LiveAlbum.ObjID))
				{
					UIState.Instance.UpdatingLiveAlbums.Remove(LiveAlbum);
					return;
				}
			}

			// Saves only if the id still resolves to a live album in the database.
			if (DB.DBInstance.Executor.ObjectNullable(LiveAlbum.ObjID) is LiveAlbum)
			{
				// Union merges the failed paths without duplicates; UpdateLiveAlbum keeps paths in
				// this list out of NewFiles when they match its lowercased form.
				LiveAlbum.FailedToImport = LiveAlbum.FailedToImport.Union(task.Output_FailedFiles).ToList();

				DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(LiveAlbum, task.Output_PictureFiles));
				DB.DBInstance.ExecCommand(new LiveAlbum_SetLastUpdateIncrease(LiveAlbum, task.Output_PictureFiles.Count));

				DB.DBInstance.Executor.Thumbnails_AlbumGet(LiveAlbum);

				try
				{
					// A cache reset failure is only logged, so the UI flag and the notification
					// below still follow.
					DB.DBInstance.Executor.ResetCache();
				}
				catch (System.Exception ex)
				{
					Logger.Append(ex.ToString());
				}

				UIState.Instance.UpdatingLiveAlbums.Remove(LiveAlbum);

				Messages.Instance.Publish(new Notification_LiveAlbumUpdated()
				{
					Album = LiveAlbum
				});
			}
		}

		/// <summary>
		/// Ищет в папках указанных в условиях, и подпапок при наличии параметра Subtree, изображения.
		/// К найденным, добавляет изображения уже связанные с альбомом.
		/// Далее производит сравнение, что бы определить, какие изображения следует удалить из БД,
		/// какие добавить в неё.
		/// </summary>
		/// <param name="album">Альбом для проверки</param>
		/// <returns>Состояние альбома: какие файлы - новые, какие изменились, а какие нужно удалить.</returns>
		private UpdateStates UpdateLiveAlbum(LiveAlbum album)
		{
			Job_Diagnostic.Log($"LiveAlbum_Updater.UpdateLiveAlbum: {album.ObjID}");

			UpdateStates states = new UpdateStates();

			// Поиск файловых объектов (снимков), которые входят в условия альбома.

			List<FileInfoExt> FilesInAlbumDirs = new List<FileInfoExt>();

			List<string> FolderPathes;
			// Distinct paths are copied under the Conditions lock so the slow scan runs without
			// holding it; Distinct is case-sensitive, and the lowercased dictionary below removes
			// files found twice.
			lock (album.Conditions)
				FolderPathes = album.Conditions.Select(x => x.Path).Distinct().ToList();

			// A missing folder, or one whose listing throws, contributes no files, so the stored
			// pictures from it count as absent and are queued for deletion.
			foreach (string FolderPath in FolderPathes)
				if (FileSystem.IsDirectoryExists(FolderPath))
					try
					{
						FilesInAlbumDirs.AddRange(FileSystem.EnumerateFilesFlat(new DirectoryInfoExt(FolderPath), true));
					}
					catch (System.Exception ex)
					{
						Logger.Append($"LiveAlbum_Updater.UpdateLiveAlbum: Ошибка при поиске файлов в папке {FolderPath}, {ex.ToString()}");
					}

			Job_Diagnostic.Log($"LiveAlbum_Updater.UpdateLiveAlbum: {album.ObjID}, поиск файлов завершён.");

			// Формирование перечня файлов, добавленных ранее в БД.

			Dictionary<string, FileInfoExt> FilesInDirs = new Dictionary<string, FileInfoExt>();
			Dictionary<string, PictureFile> FilesInAlbum = new Dictionary<string, PictureFile>();

			// Файлы найденные в папках.
			foreach (FileInfoExt FileInAlbumDirs in FilesInAlbumDirs)
				if (!FilesInDirs.ContainsKey(FileInAlbumDirs.FullName.ToLower()))
					FilesInDirs.Add(FileInAlbumDirs.FullName.ToLower(), FileInAlbumDirs);

			// Файлы уже связанные с альбомом.
			List<PictureFile> FilesFromDB = new List<PictureFile>();
			FilesFromDB = DB.DBInstance.Executor.PictureFileParent_GetPictures(album);
			// Stored pictures are keyed the same way; if two share a path, only the first is
			// compared or deleted.
			foreach (PictureFile FileInAlbum in FilesFromDB)
				if (!FilesInAlbum.ContainsKey(uStorage.DB.DBInstance.Executor.Pic_FullFilePath(FileInAlbum).ToLower()))
					FilesInAlbum.Add(uStorage.DB.DBInstance.Executor.Pic_FullFilePath(FileInAlbum).ToLower(), FileInAlbum);

			states.NewFiles = new List<string>();
			states.ChangedPictures = new List<string>();
			states.PictureFilesForDelete = new List<PictureFile>();
			// Удалить файлы, отсутствующие в папках.
			// Добавить те файлы, которые ещё не добавлены в БД.

			Job_Diagnostic.Log($"LiveAlbum_Updater.UpdateLiveAlbum: {album.ObjID}, сравнивание альбома.");
			foreach (PictureFile PictureFile in FilesInAlbum.Values)
				if (!FilesInDirs.ContainsKey(uStorage.DB.DBInstance.Executor.Pic_FullFilePath(PictureFile).ToLower()))  // Если файл не существует, нужно удалить его из БД.
				{
					states.PictureFilesForDelete.Add(PictureFile);
				}
				else
				{
					// Об изменении. Если существует файл с тем же именем, то
					// несовпадение даты последней записи или даты создания
					// означает, что это изменившийся файл.

					bool ChangeFile = false;

					FileAttribs LocalFileTimeAttributes = PictureFile.GetFileTimeAttributes();

					FileInfoExt RemotFileTimeAttributes = FilesInDirs[uStorage.DB.DBInstance.Executor.Pic_FullFilePath(PictureFile).ToLower()];

					// Exact equality is required on both times, so any difference in last write or
					// creation time marks the file changed and re-imports it.
					if ((LocalFileTimeAttributes.Changed != RemotFileTimeAttributes.LastWriteTime) ||
						(LocalFileTimeAttributes.Created != RemotFileTimeAttributes.CreationTime))
						ChangeFile = true;

					if (ChangeFile)
						states.ChangedPictures.Add(uStorage.DB.DBInstance.Executor.Pic_FullFilePath(PictureFile));
				}

			// Keys are already lowercased, so NewFiles holds lowercased paths; the extra ToLower
			// keeps the FailedToImport lookup in that form.
			foreach (string file in FilesInDirs.Keys)
				if (!FilesInAlbum.ContainsKey(file) && // Не должно быть в альбоме уже добавленных файлов из папки.
					!album.FailedToImport.Contains(file.ToLower())) // Не должно быть файлов помеченных как неудачных.
					states.NewFiles.Add(file);

			Job_Diagnostic.Log($"LiveAlbum_Updater.UpdateLiveAlbum: {album.ObjID}, оконч. сравнение альбома.");

			return states;
		}

		/// <summary>
		/// The lock covers only the following if statement and its block; the comparison and
		/// queuing below run outside it.
		/// </summary>
		internal void UpdateLiveAlbumManual(LiveAlbum album)
		{
			lock (TasksInWork)
			if (TasksInWork.Values.Contains(album))
			{
				// Нужно взять в работу только progress и completed к уже запущенной.
				FileImporter.ImportTaskMini TaskMini = (from a in TasksInWork
														where a.Value == album
														select a).First().Key;

				// A task queued by the scheduled pass already has a CompletedHandler, so for it
				// only the progress handler is attached and FileImporter_Completed still finishes
				// it.
				if (TaskMini.ProgressHandler == null)
					TaskMini.ProgressHandler = (progress) => FileImporter_Progress(progress);

				if (TaskMini.CompletedHandler == null)
					TaskMini.CompletedHandler = (task) => FileImporter_LongimportingComplemented(task);

				return;
			}

			Job_Diagnostic.Log("LiveAlbum_Updater.UpdateLiveAlbumManual: Обновление альбома по требованию: " + album.Name + "," + album.ObjID);

			// Предостанление удалённых снимков, сравнение с альбомом.

			UpdateStates states = UpdateLiveAlbum(album);

			if (states.PictureFilesForDelete.Count > 0)
			{
				DB.DBInstance.ExecCommand(new PictureFileParent_DelPictureFiles(
					states.PictureFilesForDelete, album));

				// The manual path publishes the removed pictures; the scheduled pass deletes
				// without this notification.
				Messages.Instance.Publish(new Notification_LiveAlbum_PicturesRemoved()
				{
					Pictures = states.PictureFilesForDelete,
					Album = album
				});

				Job_Diagnostic.Log($"...LiveAlbum_Updater.UpdateLiveAlbum: Проведено изменение сочетания снимных файлов в альбоме {album.Name},{album.ObjID}");
			}

			// Добавление фоновой задачи по обработке новых файлов.

			if ((states.NewFiles.Count > 0) || (states.ChangedPictures.Count > 0))
			{
				UIState.Instance.UpdatingLiveAlbums.Add(album);

				int Count = states.NewFiles.Count + states.ChangedPictures.Count;
				List<string> FilesForImport = new List<string>(Count);
				CollectionsMarshal.SetCount(FilesForImport, Count);
				Span<string> SpanFilesForImport = CollectionsMarshal.AsSpan(FilesForImport);
				int CopiedItems_Offset = 0;

				Span<string> part1 = CollectionsMarshal.AsSpan(states.NewFiles);
				part1.CopyTo(SpanFilesForImport.Slice(CopiedItems_Offset, part1.Length));
				CopiedItems_Offset += part1.Length;

				Span<string> part2 = CollectionsMarshal.AsSpan(states.ChangedPictures);
				part2.CopyTo(SpanFilesForImport.Slice(CopiedItems_Offset, part2.Length));
				CopiedItems_Offset += part2.Length;

				// Each manual import gets its own ImportScopeMini; the scheduled pass waits only
				// on the shared ImportScope, not on these.
				var task = new FileImporter.ImportTaskMini()
				{
					Input_Files = FilesForImport,
					CompletedHandler = (task) => FileImporter_LongimportingComplemented(task),
					ProgressHandler = (progress) => FileImporter_Progress(progress),
					Tag = states,
					Scope = new FileImporter.ImportScopeMini()
				};

				// Added before Enqueue, like the job path; completion looks the task up in
				// TasksInWork.
				lock (TasksInWork)
					TasksInWork.Add(task, album);

				task.Scope.Enqueue(task);

				Job_Diagnostic.Log($"...LiveAlbum_Updater.UpdateLiveAlbum: Заявка на добавление новых / изменившихся файлов добавлена в обработку для альбома {album.Name},{album.ObjID}");
			}

			Job_Diagnostic.Log($"...LiveAlbum_Updater.UpdateLiveAlbum: оконч. альбом {album.Name},{album.ObjID}");
		}

		private void FileImporter_LongimportingComplemented(FileImporter.ImportTaskMini task)
		{
			LiveAlbum LiveAlbum;
			// Lookup and removal share one lock, unlike FileImporter_Completed.
			lock (TasksInWork)
			{
				LiveAlbum = TasksInWork[task];
				TasksInWork.Remove(task);
			}

			// Only tasks built in UpdateLiveAlbumManual carry this handler, since scheduled tasks
			// already have FileImporter_Completed, so task.Scope is the private scope created
			// there.
			task.Scope.Stop();

			lock (IDsDeletedAlbums)
			{
				if (IDsDeletedAlbums.Contains(LiveAlbum.ObjID))
				{
					UIState.Instance.UpdatingLiveAlbums.Remove(LiveAlbum);
					return;
				}
			}

			// Сохранение в БД
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(LiveAlbum, task.Output_PictureFiles));

			// Увеличение количество снимков за последнее обновление в параметрах альбома.
			DB.DBInstance.ExecCommand(new LiveAlbum_SetLastUpdateIncrease(LiveAlbum, task.Output_PictureFiles.Count));

			DB.DBInstance.Executor.Thumbnails_AlbumGet(LiveAlbum);
			try
			{
				// Here the cache reset runs inside a write session.
				using (new DBSessionWrite(uStorage.DB.DBInstance))
					DB.DBInstance.Executor.ResetCache();
			}
			catch (System.Exception ex)
			{
				Logger.Append(ex.ToString());
			}

			UIState.Instance.UpdatingLiveAlbums.Remove(LiveAlbum);

			Messages.Instance.Publish(new Notification_LiveAlbumUpdated()
			{
				Album = LiveAlbum
			});
		}

		private void JobRun_Execute()
		{
			CheckAlbumsContent();
		}

		/// <summary>
		/// Result of one comparison: NewFiles holds lowercased paths, ChangedPictures the stored
		/// paths, PictureFilesForDelete the stored pictures whose files are gone; it also rides on
		/// the import task as Tag.
		/// </summary>
		private sealed class UpdateStates
		{
			public List<string> NewFiles = new List<string>();
			public List<string> ChangedPictures = new List<string>();
			public List<PictureFile> PictureFilesForDelete = new List<PictureFile>();
		}
	}
}
