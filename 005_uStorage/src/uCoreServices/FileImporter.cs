using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using uPhoto;
using uStorage.Code;
using uStorage.Command;
using uStorage.Data;
using uStorage.Logic;
using uStorage.Settings;
using uStorage;

namespace uCoreServices
{
	/// <summary>
	/// this new import manager
	/// </summary>
	public class FileImporter
	{
		public delegate bool IsAllowedToStartImportDelegate(object sender , List<FileInfo> files, string localPhotoStorePath);
		public delegate bool IsImportThisFile(PictureFile file, bool doCopy);

		public class ImportFile
		{
			public event IsAllowedToStartImportDelegate OnIsAllowedToStartImport;
			public event IsImportThisFile OnIsImportThisFile;

			ImportProgress.WhyCanceledImpotr whyCanceledImpotr;


			ImportProgress importProgress;
			ImportProperty importProperty;

			private uStorage.Instance db
			{
				get
				{
					return DB.Instance;
				}
			}

			public ImportProgress ImportProgress
			{
				get
				{
					return this.importProgress;
				}
			}
			public ImportProperty ImportProperty
			{
				get
				{
					return this.importProperty;
				}
			}

			static Dictionary<string, DriveInfo> drives;

			public ImportFile(ImportProperty property, ImportProgress progress)
			{
				importProperty = property;
				importProgress = progress;
				drives = new Dictionary<string, DriveInfo>();
				DriveInfo.GetDrives().ForEach(x => drives.Add(x.RootDirectory.FullName, x));
			} //end Ctre	

		    private static DirectoryInfo systemDir = new DirectoryInfo("D:\\System Volume Information");
			#region static methods
	
			public static String DriveOfPath(string path)
			{
				if (path == null) return String.Empty;
				if (path.IndexOf(":\\") <= 0) return String.Empty;
				return path.Substring(0, 3);
			}
			/// <summary>
			/// This function checks if the file is on some media, that could be removed, in this case the file is copied to the 
            /// local drive on the user's pc - "C:\Users\[User]\My Pictures\DIRECTORSUITE"
			/// </summary>
			/// <param name="fi">FileInfo</param>
			/// <param name="localPhotoStorePath">this parameter set in class Settings.ProjectSettings.DB.LocalPhotoStorePath</param>
			/// <returns></returns>
			public static bool CheckIfNeedCopyExportedFileLocaly(FileInfo fi, string localPhotoStorePath)
			{
				string drv = (fi.FullName.IndexOf(":\\") > 0) ? fi.FullName.Substring(0, 3) : String.Empty;
				// For a UNC path the prefix stops at the first backslash after the leading pair,
				// so "\\srv\share\a.jpg" gives "\\srv" and any share on that server counts as the
				// same place as the library.
				string networkPath = fi.FullName.StartsWith("\\\\") ? fi.FullName.Substring(0, fi.FullName.IndexOf('\\', 2)) : String.Empty;
				bool need_copy = false;
				if (drv != string.Empty)
				{
					// The drive table is filled only in the constructor, so a card inserted after
					// this instance was created is not found here and is left uncopied.
					if (drives.ContainsKey(drv))
					{
						DriveInfo di = drives[drv];
						need_copy = di.DriveType == DriveType.CDRom || di.DriveType == DriveType.Removable;
					}
					// The result is cleared when the library lives on the same drive, so a card
					// that holds the library is never copied onto itself.
					need_copy &= (drv != FileImporter.ImportFile.DriveOfPath(localPhotoStorePath));
				}
				else if (networkPath != String.Empty)
					need_copy = !localPhotoStorePath.StartsWith(networkPath);
				return need_copy;
			}
			private static FileInfo CopyFile(PictureFile pic, FileInfo fi)
			{
				// The copy goes to Originals\Year\Month\Day\Name under the library root, using the
				// EXIF digitized date, e.g. a shot from 5 March 2014 named a.jpg lands in
				// Originals\2014\3\5\a.jpg.
				string path = string.Format(@"{0}\{1}\{2}\{3}",
					pic.MetaDataArray.EXIF_TimeDigitized.Year,
					pic.MetaDataArray.EXIF_TimeDigitized.Month,
					pic.MetaDataArray.EXIF_TimeDigitized.Day,
					fi.Name);
				string targetFileName = string.Format(@"{0}\Originals\{1}", Settings.ProjectSettings.DB.LocalPhotoStorePath, path);
				int next = 0;
				// On a name clash both files are hashed in full. An identical target is reused
				// rather than copied again, while a different one moves on to "1-a.jpg", "2-a.jpg"
				// and so on until a free or matching name is found.
				while (File.Exists(targetFileName))
				{					
					string Md5ToCopy = null, Md5TargetFile = null;
					using(var memoryStream = new MemoryStream(File.ReadAllBytes(pic.FullFilePath)))
					{
						Md5ToCopy = FileUtilite.GetMD5HashByMemoryStream(memoryStream);
					}
					using(var memoryStream = new MemoryStream(File.ReadAllBytes(targetFileName)))
					{
						Md5TargetFile = FileUtilite.GetMD5HashByMemoryStream(memoryStream);
					}					
					if (Md5ToCopy == Md5TargetFile)
						return new FileInfo(targetFileName);//такой же файл уже скопирован в локальную директорию, возвращаем путь к нему

					next++;
					path = string.Format(@"{0}\{1}\{2}\{4}-{3}",
						pic.MetaDataArray.EXIF_TimeDigitized.Year,
						pic.MetaDataArray.EXIF_TimeDigitized.Month,
						pic.MetaDataArray.EXIF_TimeDigitized.Day,
						fi.Name,
						next);
					targetFileName = string.Format(@"{0}\Originals\{1}", Settings.ProjectSettings.DB.LocalPhotoStorePath, path);
				}
				// A null return tells the caller to skip and report the file, so a failed copy
				// leaves the source unimported instead of stopping the run.
				FileInfo fileInfoTargetFile = new FileInfo(targetFileName);
				
				//find or create a dir structure for the copied file
				if (!Directory.Exists(fileInfoTargetFile.DirectoryName))
					Directory.CreateDirectory(fileInfoTargetFile.DirectoryName);
				//copy a file
				try
				{
					File.Copy(pic.FullFilePath, targetFileName);
				}
				catch (Exception e)
				{
					Logger.Logger.Append("Cannot copy " + pic.FullFilePath + " to " + targetFileName + ": " + e.Message);
					return null; // in case directory does not exist
				}
				return new FileInfo(targetFileName);
			}		

			
			/// <summary>
			/// A file counts as already copied only when the dated target path exists and the
			/// database holds a picture at that lowercased path with the same MD5 as this one. A
			/// file of the same name with other content does not count.
			/// </summary>
			public static bool Evaluate_IsFileHasBeenCopied(PictureFile pic, FileInfo fi)
			{ //проверяет скопирован ли файл с помошью нашей системы
				string path = string.Format(@"{0}\{1}\{2}\{3}",
					pic.MetaDataArray.EXIF_TimeDigitized.Year,
					pic.MetaDataArray.EXIF_TimeDigitized.Month,
					pic.MetaDataArray.EXIF_TimeDigitized.Day,
					fi.Name);
				string targetFileName = string.Format(@"{0}\Originals\{1}", Settings.ProjectSettings.DB.LocalPhotoStorePath, path);
				var fi_2 = new FileInfo(targetFileName);

				if (!fi_2.Exists)
					return false;//не существует ни сам файл

				PictureFile pic_already = null;
				Gigant.Instance.AccessDbFromOtherThread(() =>
					{
						pic_already = DB.Instance.GetPictureFileByPath(fi_2.FullName.ToLower());
					});

				return (pic_already != null && pic_already.MD5Code == pic.MD5Code);
			}

			/// <summary>
			/// Runs one import from start to end: collect the files, ask the listeners, add each
			/// file and link it to an event, then either commit the events or undo everything on
			/// Cancel. Tracking folders, logging and cache resets happen in both cases.
			/// </summary>
			public void ImportFolderToOneEvent()
			{
				string eventName = (uPhoto.TR.General.untitled_event);
				importProgress.SearchFiles();
				List<String> folders = new List<string>();
				List<FileInfo> importedFiles = new List<FileInfo>();
				try
				{
					// With no explicit selection the whole root folder is searched, and its name
					// becomes the event name. When neither is set the file list stays empty.
					if (importProperty.ElementsInDirectory == null || importProperty.ElementsInDirectory.Count == 0)
					{
						if (!string.IsNullOrEmpty(importProperty.RootImportFolderPath))
						{
							DirectoryInfo di = new DirectoryInfo(importProperty.RootImportFolderPath);
							importedFiles = GetMaskedFilesMethodOne(di, importProgress);
							eventName = di.Name;
							folders.Add(di.FullName);
						}
					}
					else
					{
						foreach (FileSystemInfo fs in importProperty.ElementsInDirectory)
						{
							if (fs is FileInfo)
							{
								FileInfo fi = fs as FileInfo;
								// Only files whose lowercased name ends in a known extension are
								// taken, and the break keeps a file from being added twice.
								foreach (string ext in BasicConstant.AllExtentions)
								{
									if (fi.Name.ToLower().EndsWith("." + ext) == true)
									{
										importedFiles.Add(fi);
										if(!folders.Contains(fi.DirectoryName)) folders.Add(fi.DirectoryName);
										break;
									}
								}
							}
							else
								if (fs is DirectoryInfo)
								{
									importedFiles.AddRange(GetMaskedFilesMethodOne(fs as DirectoryInfo, importProgress));
									folders.Add((fs as DirectoryInfo).FullName);
								}
						}
					}
				}
				catch (InvalidOperationException)
				{
					importProgress.Cancel();
					return; //Переход к cancel, user has cancelled	
				}

                //проверка запланирован ли импорт с карт памяти заранее
				string localPhotoStorePath = string.Empty;
				Gigant.Instance.AccessDbFromOtherThread(() =>
				{
					if (Settings.ProjectSettings.DB.LocalPhotoStorePath != null)
					{
						localPhotoStorePath = Settings.ProjectSettings.DB.LocalPhotoStorePath;
						// Files already inside the library folder are dropped, so an import never
						// takes in the library's own copies again.
						importedFiles = importedFiles.Where(x => !x.FullName.StartsWith(Settings.ProjectSettings.DB.LocalPhotoStorePath)).ToList();
					}
				});

				bool isAllowedToStartImport = true;
				if (OnIsAllowedToStartImport != null)
				{
					// A listener may veto the whole import after seeing the final file list and
					// library path. A veto returns at once, with no progress finish and no
					// tracking update.
					isAllowedToStartImport = OnIsAllowedToStartImport(this, importedFiles, localPhotoStorePath);
				}
				if (!isAllowedToStartImport)
				{
					return; //Переход к cancel, как пользователь отменил импорт
				}

				// This result is not read again in this method.
				List<PictureFile> files_not_deleted = null;
				Gigant.Instance.AccessDbFromOtherThread(() =>
                {
                    files_not_deleted = PictureFileSet.GetPictureFiles_NotDeleted().ToList();
                });

                Logger.Logger.Append(string.Format("Import is about to start with {0} files", importedFiles.Count));
                /*START import*/
				DateTime importStartTime = DateTime.Now;

				importProgress.StartImportFiles(importedFiles.Count);

                var importedFilesCountAll = importedFiles.Count;
				int num = 0;							//Current number of proceeded file
				List<Event> newEvents = new List<Event>();
				var importedFiles2 = new List<FileInfo>();
				List<RemovableFile> listRemovableFiles = new List<RemovableFile>();
				List<PictureFile> listPicturesCreatedDuringImport = new List<PictureFile>();
                
                // Maps a folder's full path to its short name. Events keyed by full path in
                // parent-folder mode are renamed to the short name during the final pass.
                Dictionary<string, string> dictRootFolders = new Dictionary<string, string>();
                foreach (FileInfo fi in importedFiles)
                {
                    PictureFile pf = null;
                    try
                    {
                        // A file whose record cannot be built, for example when no preview can be
                        // made, is skipped without being counted or reported.
                        pf = ExtructOneFile(fi);
                    }
                    catch { continue; } //проблема в создании pf, т.е. в создании превьюшки для файла; продолжаем

                    /*WriteFileInfoToDb*/
                    int fileId = 0;
                    Gigant.Instance.AccessDbFromOtherThread(() =>
                        {
                            fileId = DB.Instance.sAddFile(ref pf);
                        });
                    // A result of -1 means the service refused the file, and the file is reported
                    // through OUT_SkippedFiles.
                    if (-1 != fileId)
                    {
                        //проверяем нужно ли решать вопрос о копировании файла
                        bool needCopyExportedFileLocaly = FileImporter.ImportFile.CheckIfNeedCopyExportedFileLocaly(fi, localPhotoStorePath);
                       
                        //если нужно решать вопрос о копировании файла, то нужно определить self copyed это файл или его впервые пытаются добавить, 
                        //причём self copyed файл, это тот созданный нами системой файл который, хранится в папке "Правая кнопка мыши - показать источник"
                        //если файл будет самоскопированным, то свойству pf.FullFilePath будет возвращаться самое свежее значение
                        //если не self copyed, то мы скорее всего добавим в базу уже скопированный на файл диск файл

                        if (!OnIsImportThisFile(pf, needCopyExportedFileLocaly)) continue;
                        //добавляем файл в библиотеку или очередь на добавление																					// Adding note about file itself (which types of events should refer to it)
                        bool isCopyed = false; Gigant.Instance.AccessDbFromOtherThread(() =>
                            {
                                // A file that was copied before from other media and already
                                // exists in the database is not imported again. Its pending trash
                                // entry is removed, which brings it back.
                                if (FileImporter.ImportFile.Evaluate_IsFileHasBeenCopied(pf, fi) && DB.Instance.IsPictureFileExists(pf.ID))
                                {
                                    //ранее уже импортирован в libray, но с другого носителя
                                    DB.Instance.elements.RemoveAll(x => (x is TrashObject) && ((x as TrashObject).DeletedObject == pf));
                                    isCopyed = true;
                                }
                            });
                        if (isCopyed) continue;


						if (needCopyExportedFileLocaly)
						{
							FileInfo fi2 = CopyFile(pf, fi);//получили файл на диске
							if (fi2 == null)
							{
								importProperty.OUT_SkippedFiles.Add(fi);
								continue;
							}
							// The record keeps the original name, size, time and volume serial of
							// the card file, so the same card file can be recognised later.
							RemovableFile removableFile = new RemovableFile()
							{
								LastWriteTime = fi.LastWriteTime,
								Name = fi.Name,
								PictureFileId = pf.ObjID,
								Size = fi.Length
							};
							removableFile.VolumeSerial = uCoreServices.Windows.PlatformInvoke.GetVolumeSerial(fi.Directory.Root.FullName);
							listRemovableFiles.Add(removableFile);
							importedFiles2.Add(fi2);
							// After the copy the picture must point at the local file instead of
							// the card. Registering its new folder path keeps the next file in the
							// same folder from being rejected.
							pf.SetFromFile(fi2.FullName);//при копеди electroFile указывает на оригинал, надо обновить
							Gigant.Instance.AccessDbFromOtherThread(() =>
							{
								if (!DB.Instance.firstPathCollection.Contains(pf.FileFirstPath.Path))
									DB.Instance.firstPathCollection.Add(pf.FileFirstPath);//обновим базу файлов, чтобы не скидывало очередной добавляемый файл.
								DB.Instance.PictureFiles.photos_from_memorycards.Add(removableFile);
							});
						}

						Gigant.Instance.AccessDbFromOtherThread(() =>
						{
							// Only pictures new to the database go into this list. The undo path
							// deletes exactly these, so files that already existed are never
							// removed.
							if (!DB.Instance.IsPictureFileExists(pf.ID))
							{
								DB.Instance.AddNewPictureFile(pf); //файл/его сущность добавлены
								listPicturesCreatedDuringImport.Add(pf);
							}
						});

						num++;

						importProgress.ImportFile(importedFilesCountAll, num, pf);

						// Cancel is checked after each added file and again after the event link,
						// so the file in progress still gets its event before the loop stops.
						whyCanceledImpotr = importProgress.CanIContinue();
						if (whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.Cancel) break;
						if (whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.RollBack) break;
                    }
                    else
                    {
                        //всевозможные ошибке добавления файла в сервис
                        importProperty.OUT_SkippedFiles.Add(fi);
                        continue;
                    }


                    //configure the event for the new file
					// do events
					string eventToSearch = string.Empty;
					switch (importProperty.Split)
					{
						case ImportProperty.SplitImportProperty.SortedByDate:
							eventToSearch = eventName; //		all photos in one event
							break;
						case ImportProperty.SplitImportProperty.DivideIntoDays:
							// Files without an EXIF date fall back to the file write time. The key
							// is the short date string in the current culture.
							eventToSearch = pf.MetaDataArray.EXIF_TimeDigitized != DateTime.MinValue ? pf.MetaDataArray.EXIF_TimeDigitized.ToShortDateString() : eventToSearch = fi.LastWriteTime.ToShortDateString();
							//				photos shot within the same date go into one event
							break;
						case ImportProperty.SplitImportProperty.DivideInByParentFolder:
                            {
                                if (!dictRootFolders.ContainsKey(fi.Directory.FullName))
                                {
                                    dictRootFolders.Add(fi.Directory.FullName, fi.Directory.Name);
                                }
                                eventToSearch = fi.Directory.FullName;
							    break;
                            }
						case ImportProperty.SplitImportProperty.DivideIntoWeeks:
							{
								DateTime t = pf.MetaDataArray.EXIF_TimeDigitized;
								if (t == DateTime.MinValue) t = fi.LastWriteTime;
								// The week key is year plus week number, using FirstDay rules and
								// the culture's first weekday, e.g. "2014 - 10". In the first days
								// of January the year can differ from the year of that week's
								// start.
								eventToSearch = t.Year.ToString() + " - " + (new System.Globalization.GregorianCalendar()).GetWeekOfYear(t,
									System.Globalization.CalendarWeekRule.FirstDay,
									System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek).ToString();
								//		photos shot within the same week go into one event
								//		Event name is year-number of week
								break;
							}
						case ImportProperty.SplitImportProperty.DivideIntoClusters:
						case ImportProperty.SplitImportProperty.DivideIntoClusters24:
							// Cluster modes first put every file under a minute-level key. The
							// real split into clusters happens after the loop, and only when
							// exactly one event came out.
							eventToSearch = pf.MetaDataArray.EXIF_TimeDigitized.ToShortDateString() + " " + pf.MetaDataArray.EXIF_TimeDigitized.ToShortTimeString();
							break;
						case ImportProperty.SplitImportProperty.HoldAsSingleEvent:
							eventToSearch = eventName;
							break;
					}

					// A fixed event name from the properties overrides every split mode, which
					// puts all files into one event.
					eventToSearch = importProperty.EventName != null ? importProperty.EventName : eventToSearch;

					Event e = null;
					// The query is lazy and runs inside the database call, so it sees events added
					// for earlier files.
					var newEvent = newEvents.Where(ee => ee.Name == eventToSearch);
					Gigant.Instance.AccessDbFromOtherThread(() =>
					{
						if (newEvent.ToList().Count != 0) //  ищем событие для текущего файла
							e = newEvent.ToList()[0];//    или объявляем новое событие: 
						else
						{
							e = new Event();
							e.Name = eventToSearch;
							if (importProperty.StoreEventInDB)
							{
								importProgress.ImportOneEvent(e);
								EventSet.AddEvent(e, DB.Instance.EventsSet);
							}
							newEvents.Add(e); //событие создано, добавлено в очередь	
						}
						PictureFiles.RegisterParent(pf, e); //Add Event to file link
					});
					if (whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.Cancel) break;
					if (whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.RollBack) break;
				}

				//если copy with priority, то для отснятого за одно событие создаём дополнительные события
				if (whyCanceledImpotr != ImportProgress.WhyCanceledImpotr.Cancel)
				{
					// Clusters are made only when all files fell into one event. Then files are
					// sorted by capture time and a new event starts when a time is more than 2
					// hours (8 for Clusters24) after the start of the current cluster.
					if (importProperty.Split == ImportProperty.SplitImportProperty.DivideIntoClusters || importProperty.Split == ImportProperty.SplitImportProperty.DivideIntoClusters24)
					{
						if (newEvents.Count == 1)
						{
							int hoursBetweenEvents = 0;
							if (importProperty.Split == ImportProperty.SplitImportProperty.DivideIntoClusters) hoursBetweenEvents = 2;
							else if (importProperty.Split == ImportProperty.SplitImportProperty.DivideIntoClusters24) hoursBetweenEvents = 8;
							Event tempEvent = newEvents[0];
							//разобьём фотографии по времени съёмки
							Dictionary<DateTime, List<PictureFile>> eventsHoursTimeDigitized = new Dictionary<DateTime, List<PictureFile>>();
							foreach (PictureFile pfToCopy in tempEvent.Files)
							{
								DateTime dt = pfToCopy.MetaDataArray.EXIF_TimeDigitized;
								// Files without an EXIF date use the write time of their current
								// path, which for copied files is the local copy.
								if (dt == DateTime.MinValue) dt = (new FileInfo(pfToCopy.FullFilePath)).LastWriteTime;
								if (!eventsHoursTimeDigitized.Keys.Contains(dt))
									eventsHoursTimeDigitized.Add(dt, new List<PictureFile>());
								eventsHoursTimeDigitized[dt].Add(pfToCopy);
							}

							int eventHour = 1;
							//берём первый файл
							DateTime tick = eventsHoursTimeDigitized.Keys.Min();
							Event currentEvent = null;
							Gigant.Instance.AccessDbFromOtherThread(() =>
								{ currentEvent = new Event(); });
							// The name uses the tick of the cluster that came before, so from the
							// second cluster on, the time in the name is the previous start, not
							// this cluster's start.
							currentEvent.Name = eventName + " - " + eventHour.ToString() + " - " + tick.ToString("G");

							foreach (DateTime eventHourTimeDigitized in eventsHoursTimeDigitized.Keys.OrderBy(x => x).ToList())
							{ //если разница с началом текущего события больше заданного числа часов
								if ((eventHourTimeDigitized - tick).TotalSeconds > (hoursBetweenEvents * 60 * 60))
								{
									importProgress.ImportOneEvent(currentEvent);
									Gigant.Instance.AccessDbFromOtherThread(() =>
										{ EventSet.AddEvent(currentEvent, db.EventsSet); });
									newEvents.Add(currentEvent);
									//переходим к новому событию
									eventHour++;
									Gigant.Instance.AccessDbFromOtherThread(() =>
										{ currentEvent = new Event(); });
									currentEvent.Name = eventName + " - " + eventHour.ToString() + " - " + tick.ToString("G");
									tick = eventHourTimeDigitized;
								}
								//копируем все файлы с этим timeDigitized в текущее событие
								foreach (PictureFile pfToCopy in eventsHoursTimeDigitized[eventHourTimeDigitized])
								{
									Gigant.Instance.AccessDbFromOtherThread(() =>
										{
											PictureFiles.UnregisterParent(pfToCopy, tempEvent);
											PictureFiles.RegisterParent(pfToCopy, currentEvent);
										});
								}
							}

							// A closing cluster is added only when it received files. The single
							// source event is then removed, so only the cluster events remain.
							if (currentEvent.Files.Count() != 0)
							{
								importProgress.ImportOneEvent(currentEvent);
								Gigant.Instance.AccessDbFromOtherThread(() =>
									{ EventSet.AddEvent(currentEvent, db.EventsSet); });
								newEvents.Add(currentEvent);
							}
							Gigant.Instance.AccessDbFromOtherThread(() =>
								{ EventSet.RemoveEvent(tempEvent, db.EventsSet); });
							newEvents.Remove(tempEvent);
						}
					}
				}

				if (whyCanceledImpotr != ImportProgress.WhyCanceledImpotr.Cancel) //clean up: complete import
				{
					int i = 0;
					while (i < newEvents.Count)
                    {
                        //проверяем есть ли это событие в списке событий
                        if (dictRootFolders.ContainsKey(newEvents[i].Name))
                            newEvents[i].Name = dictRootFolders[newEvents[i].Name];
                        // The index is read inside the delegate. This is correct only if the
                        // database call runs the delegate before returning, before i is
                        // incremented.
                        Gigant.Instance.AccessDbFromOtherThread(() =>
                        {
                            newEvents[i].UpdateThumb();
                            newEvents[i].RecalcDates();
                            importProgress.CreateCover(newEvents.Count, i, newEvents[i].GetThumbnail());
                        });
                        i++;
                    }

					// Events built while StoreEventInDB is set are already added one by one when
					// created, so only those not yet in the set are added here.
					if (importProperty.StoreEventInDB && newEvents.Count > 0)
					{
						Gigant.Instance.AccessDbFromOtherThread(() => 
							{ db.EventsSet.AddRange(newEvents.Where(x => !db.EventsSet.Contains(x)).ToList()); });
					}
                    

					importProperty.OUT_ImportedEvents.AddRange(newEvents);
				}
				else //undo действия пользователя
				{
					// Undo removes the events, the links and records of pictures created in this
					// run, the memory card records, and then the local copies. A copy that cannot
					// be deleted is left on disk.
					foreach (Event eventForDel in newEvents)
						Gigant.Instance.AccessDbFromOtherThread(() =>
							{ EventSet.RemoveEvent(eventForDel, db.EventsSet); });
					Gigant.Instance.AccessDbFromOtherThread(() =>
						{
							foreach (PictureFile pf in listPicturesCreatedDuringImport)
							{
								DB.Instance.PictureFiles.linksPictureFiles.RemoveAll(x=>x.A==pf.ObjID);
								db.sDeleteFile(pf);
							}
						});
					// This list is changed outside the database access call, unlike the other
					// database writes.
					DB.Instance.PictureFiles.photos_from_memorycards.RemoveAll(x=>listRemovableFiles.Contains(x)); //remove info about import from memorycard
					foreach (FileInfo fi in importedFiles2) //delete the copy files if they were created
					{
						try
						{
							File.Delete(fi.FullName);
						}
						catch (Exception e)
						{
							continue; // in case directory does not exist
						}
					}
				}
                importProgress.FinishImportFiles();
                UpdateTrackingFolders(folders);
                TimeSpan delta = (DateTime.Now-importStartTime);
				Logger.Logger.Append(string.Format("Import is completed, {0} files are added to db, it took {1} seconds",listPicturesCreatedDuringImport.Count,delta.TotalSeconds));
                Gigant.Instance.AccessDbFromOtherThread(() =>
                    {
                        // Duplicate indexes and caches are rebuilt after both commit and undo,
                        // because either path changes the picture set.
                        db.RefreshDuplicateNdx();
                        PictureFileSet.ResetCache();
                    });
                return;
			} //end of func ImportFolderToOneEvent()

			public static PictureFile ExtructOneFile(string filePath)
			{
				if (!File.Exists(filePath))
					throw new ArgumentException("File not exist.");
				FileInfo fi = new FileInfo(filePath);
				return ExtructOneFile(fi);
			}
			/// <summary>
			/// The picture record is built through a database command on the database thread. Any
			/// exception it throws reaches the caller, who skips the file.
			/// </summary>
			public static PictureFile ExtructOneFile(FileInfo fi)
			{
				PictureFile returnValue1 = null;
				Gigant.Instance.AccessDbFromOtherThread(() =>
					{
						returnValue1 = DB.DBInstance.ExecCommand<PictureFile>(new PictureFile_CreateNew(fi));
					});
				return returnValue1;
			}

			private static void NewMethod(FileInfo fi, PictureFile returnValue1)
			{
				returnValue1.AddedDate = DateTime.Now;
				returnValue1.FileType = uCoreServices.Enumerations.TypeOfPath.FileOnHDD;
				returnValue1.ID = 0;
				returnValue1.Name = uCoreServices.Text.TextFormatter.CutFileExtension(fi.Name);
				returnValue1.FileFirstPath.Path = fi.DirectoryName;
				returnValue1.FileSecondPath = fi.Name;
				returnValue1.FileFormat = uCoreServices.IO.FileSystem.DetectFileFormat(fi);
			}

			public static bool ValidateFileFormat(FileInfo fileInfo)
			{
				return uCoreServices.IO.FileSystem.FastDetectFileFormat(fileInfo) != uCoreServices.Enumerations.BinaryFormat.Unknown;
			}

			/// <summary>
			/// Searches the folder tree depth-first and returns files with a known extension.
			/// Folders named "System Volume Information" and folders that deny access give no
			/// files, and cancelling throws InvalidOperationException.
			/// </summary>
			private static List<FileInfo> GetMaskedFilesMethodOne(DirectoryInfo di, ImportProgress importProgress)
			{
				Thread.Sleep(0);
				List<FileInfo> returnValue1 = new List<FileInfo>();
				if (di.Name == "System Volume Information") return returnValue1;
				ImportProgress.WhyCanceledImpotr whyCanceledImpotr = importProgress.CanIContinue();
				if (whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.Cancel || whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.RollBack)
					throw new InvalidOperationException("Files search is interrupted by user");
				FileInfo[] fisInFolder = null;
				try
				{
					fisInFolder = di.GetFiles();
				}
				catch (UnauthorizedAccessException e)
				{
					fisInFolder = new FileInfo[0];
				}
				foreach (FileInfo fi in fisInFolder)
				{
					whyCanceledImpotr = importProgress.CanIContinue();
					if (whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.Cancel || whyCanceledImpotr == ImportProgress.WhyCanceledImpotr.RollBack)
						throw new InvalidOperationException("Files search is interrupted by user");

					foreach (string ext in BasicConstant.AllExtentions)
					{
						// There is no break here, so a name that matches more than one extension
						// in the list would be added more than once.
						if (fi.Name.ToLower().EndsWith("." + ext) == true)
						{
							returnValue1.Add(fi);
						}
					}
				}
				DirectoryInfo[] subDirs = null;
				try
				{
					subDirs =  di.GetDirectories();
				}
				catch (UnauthorizedAccessException e)
				{
					subDirs = new DirectoryInfo[0];
				}
				foreach (DirectoryInfo diSubDir in subDirs)
				{
					returnValue1.AddRange(GetMaskedFilesMethodOne(diSubDir, importProgress));
				}
				return returnValue1;
			}
			#endregion

			#region method was used in first version of MD
			/// <summary>
			/// A file the service refuses gives null. A file already in the database gets its
			/// thumbnail and metadata rebuilt instead of being added again.
			/// </summary>
			internal static PictureFile ImportOneFile_SilentNoChecks(string path)
			{
                int fileId = 0;
				var pf = ExtructOneFile(new FileInfo(path));
				Gigant.Instance.AccessDbFromOtherThread(() =>
				{
                    fileId = DB.Instance.sAddFile(ref pf);
					if (-1 != fileId)
					{
					    //проверяем, есть ли файл в нашей базе
					    if (!DB.Instance.IsPictureFileExists(pf.ID))
					    {
					        DB.Instance.AddNewPictureFile(pf);//таки добавляем файл в базу
					    }
					    else
					    {
                            DB.DBInstance.ExecCommand(new PictureFile_RecreateThumbAndMetadata(pf));
					    }
					}
					else
					{
						pf = null;
					}
				});

				return pf;

			}
			#endregion

            /// <summary>
			/// Adds the folders that lie on fixed or network drives to the tracked folders
			/// </summary>
			/// <param name="folders"></param>
			internal static void UpdateTrackingFolders(List<String> folders)
			{//update tracking folders
				DriveInfo[] drives = DriveInfo.GetDrives();
				List<string> foldersToUpdate = new List<string>();
				foreach (string folder in folders)
				{
					DirectoryInfo di = new DirectoryInfo(folder);
					DriveInfo tDrive = drives.Where(x => x.RootDirectory.FullName == di.Root.FullName).FirstOrDefault();
					if(tDrive!=null)
						if (tDrive.DriveType == DriveType.Fixed || tDrive.DriveType == DriveType.Network)
							foldersToUpdate.Add(folder);
				}

				//add the perview folders to DB
				IEnumerable<string> existedTrackingFolders = DB.ProjectSettings2.TrackingFolders.TrackedFolders.Select(x => x.Path).ToList<string>();
				foreach (string folder in foldersToUpdate)
					if (!existedTrackingFolders.Contains(folder))
						DB.ProjectSettings2.TrackingFolders.TrackedFolders.Add(new Settings_Tracking_Folder()
						{							
							DateAdded = DateTime.Now,
							Path = folder,
							TrackOption = TrackingFolder_Option.SystemDecide
						});
			}
		}
	}	
}
