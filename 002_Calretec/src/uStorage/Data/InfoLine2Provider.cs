/*
 * Builds InfoPanel2ViewModel objects that describe a selection: one album, event, picture or face,
 * or a group of items. GetInfoForSingle and GetInfoForMultiple pick a builder by the runtime type
 * of an item, and each builder copies names, dates, sizes and metadata from the model, then wraps
 * its database lookups for files, faces and locations in a DBSessionRead. Distinct-face lists for
 * albums, events and groups pass through FilterFaces, while a single picture's faces are used as
 * returned. LINQ delegates are created on first use and kept in static fields of the nested cache
 * classes, and PhotoGroupBuilder fills one view model in steps that share its Info and Files
 * fields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GraphicProcessor;
using uCoreServices.Interfaces;
using uStorage.ViewModel;
using uPhoto.Controls;

namespace uStorage.Data
{
    public partial class InfoLine2Provider
    {
        /// <summary>
        /// DateTime.MinValue and DateTime.MaxValue act as "no date" markers; any other value counts
        /// as valid.
        /// </summary>
        internal bool IsValidDate(DateTime date)
        {
            return date != DateTime.MinValue && date != DateTime.MaxValue;
        }
        /// <summary>
        /// Dispatches on the runtime type of obj. A FaceViewModel is shown as the picture it
        /// belongs to, and any other type, or null, yields null. index and length matter only for
        /// pictures, where they become the position text.
        /// </summary>
        public static InfoPanel2ViewModel GetInfoForSingle(IThumbObject obj, int index = 0, int length = 0)
        {
            if (obj is Album)
            {
                return GetInfoForAlbum(obj as Album);
            }
            if (obj is Event)
            {
                return GetInfoForEvent(obj as Event);
            }
            if (obj is PictureFile)
            {
                return GetInfoForPicture(obj as PictureFile, index, length);
            }
            if (obj is FaceViewModel)
            {
                return GetInfoForPicture((obj as FaceViewModel).File, index, length);
            }
            return null;
        }
        /// <summary>
        /// Only the first item's type is tested, so a mixed selection is handled as if every item
        /// had that type, and an empty sequence gives null. Each FirstOrDefault call enumerates the
        /// sequence again, so a lazy query runs once per check.
        /// </summary>
        public static InfoPanel2ViewModel GetInfoForMultiple(IEnumerable<IThumbObject> objects)
        {
            if (objects.FirstOrDefault() is Album)
            {
                return GetInfoForAlbums<IThumbObject>(objects);
            }
            if (objects.FirstOrDefault() is Event)
            {
                return GetInfoForEvents<IThumbObject>(objects);
            }
            if (objects.FirstOrDefault() is PictureFile)
            {
                return GetInfoForPictures<IThumbObject>(objects);
            }
            return null;
        }
        private static InfoPanel2ViewModel GetInfoForAlbum(Album album)
        {
            using (new DBSessionRead(DB.DBInstance))
            {
                // This one list drives the count, the size total and the face lookup, so all three
                // describe exactly the files returned for the album.
                List<PictureFile> files = DB.DBInstance.Executor.PictureFileParent_FilesWithOutProtected(album);
                InfoPanel2ViewModel info = new InfoPanel2ViewModel();
                info.Title = album.GetName();
                info.Count = files.Count;
                info.Length = DB.DBInstance.Executor.PictureFileParent_GetFilesSize(album, files);
                info.Description = album.GetDescription();
                info.Model = album;
                // FilterFaces throws if any face fails its validity check. The exception leaves
                // this method after the using block has disposed the session.
                info.Faces = FilterFaces(DB.DBInstance.Executor.Faces_GetDistinct(files)).ToList();
                return info;
            }
        }
        private static InfoPanel2ViewModel GetInfoForEvent(Event ev)
        {
            InfoPanel2ViewModel info = new InfoPanel2ViewModel();
            info.Title = ev.GetName();
            info.DateStart = ev.DtStart;
            info.DateEnd = ev.DtEnd;
            info.Description = ev.GetDescription();
            info.Model = ev;
            using (new DBSessionRead(DB.DBInstance))
            {
                // The call fills info.Length and info.Count through out and returns the event's
                // files. Those files then feed the distinct-face lookup. Null is passed for the
                // file-list argument.
                info.Faces = FilterFaces(DB.DBInstance.Executor.Faces_GetDistinct(DB.DBInstance.Executor.PictureFileParent_Get_FilesSizeAndCount((PictureFileParent)ev, out info.Length, out info.Count, (List<PictureFile>)null))).ToList();
            }
            return info;
        }
        /// <summary>
        /// Builds the panel for one picture. index is zero-based and count is the total being
        /// browsed; a count of zero or less suppresses the position text.
        /// </summary>
        private static InfoPanel2ViewModel GetInfoForPicture(PictureFile file, int index, int count)
        {
            InfoPanel2ViewModel info = new InfoPanel2ViewModel();
            info.Model = file;
            info.Image = true;
            info.Title = file.GetFullFileName();
            info.FileFormat = file.PictureFormat;
            info.Length = file.MetaDataArray.Length;
            // A null description becomes empty. Otherwise NUL characters are stripped from both
            // ends first and then whitespace, so a blank padded value ends up empty.
            info.Description = file.GetDescription() != null ? file.GetDescription().Trim('\0').Trim() : string.Empty;
            info.Caption = file.MetaDataArray.Caption != null ? file.MetaDataArray.Caption.Trim('\0').Trim() : string.Empty;
            // Date takes the EXIF digitized time, whereas the headline and subline text below
            // format file.CreationTime.
            info.Date = file.MetaDataArray.EXIF_TimeDigitized;
            // The keyword sort-key delegate is created once and reused by every later call through
            // the static field.
            if (CallbackCache.KeywordTransform == null)
            {
                CallbackCache.KeywordTransform = new Func<string, string>(CallbackCache.Instance.KeywordKey);
            }
            info.Keywords = file.MetaDataArray.IPTC_Keywords.OrderBy(CallbackCache.KeywordTransform).ToList();
            using (new DBSessionRead(DB.DBInstance))
            {
                info.Faces = DB.DBInstance.Executor.Faces_Get(file);
                info.Locations = DB.DBInstance.Executor.Geo_Get(file);
            }
            info.GPSPoints = new List<MetaData_GPS>();
            // A raw GPS point is added only when the file has non-empty GPS data and LocationId is
            // 0. Files with a nonzero LocationId contribute no point here.
            if (file.MetaDataArray.GPS != null && !file.MetaDataArray.GPS.Empty && file.LocationId == 0)
            {
                info.GPSPoints.Add(file.MetaDataArray.GPS);
            }
            // Only the first location's IPTC text is used. No locations, or a null IPTC, leaves
            // location null, which counts as missing.
            string location = info.Locations.FirstOrDefault<Location>()?.IPTC?.ToString();
            bool hasLocation = !string.IsNullOrEmpty(location);
            bool hasCaption = !string.IsNullOrEmpty(info.Caption);
            bool showPosition = count > 0;
            // With a caption, the caption is the headline whether or not there is a location. With
            // only a location, the headline is empty. With neither, the date moves up to the
            // headline and the subline holds just the position. Location is assigned in every
            // branch, even when null. Example: index 2 and count 10 pass 3 and 10 to the
            // one_of_many format.
            if (hasLocation & hasCaption)
            {
                info.Headline = info.Caption ?? string.Empty;
                info.Location = location;
                // When showPosition is false nothing is appended, so the subline is just the
                // formatted creation date.
                info.Subline = Calretec.UI.Keywords.DateFormatValue.FormatDateOnePhoto(file.CreationTime) + (showPosition ? " (" + string.Format(uPhoto.TR.Count.one_of_many, index + 1, count) : string.Empty);
            }
            else if (hasCaption && !hasLocation)
            {
                info.Headline = info.Caption ?? string.Empty;
                info.Location = location;
                info.Subline = Calretec.UI.Keywords.DateFormatValue.FormatDateOnePhoto(file.CreationTime) + (showPosition ? " (" + string.Format(uPhoto.TR.Count.one_of_many, index + 1, count) : string.Empty);
            }
            else if (hasLocation && !hasCaption)
            {
                info.Headline = string.Empty;
                info.Location = location;
                info.Subline = Calretec.UI.Keywords.DateFormatValue.FormatDateOnePhoto(file.CreationTime) + (showPosition ? " (" + string.Format(uPhoto.TR.Count.one_of_many, index + 1, count) : string.Empty);
            }
            else
            {
                info.Headline = Calretec.UI.Keywords.DateFormatValue.FormatDateOnePhoto(file.CreationTime);
                info.Subline = showPosition ? string.Format(uPhoto.TR.Count.one_of_many, index + 1, count) : string.Empty;
                info.Location = location;
            }
            return info;
        }
        /// <summary>
        /// Throws a plain Exception when any face matches the invalid-face predicate. Otherwise it
        /// returns a materialized list of only the faces that match the valid-face predicate. Both
        /// predicates are created once and kept in CallbackCache.
        /// </summary>
        private static IEnumerable<FaceViewModel> FilterFaces(List<FaceViewModel> faces)
        {
            if (CallbackCache.FaceInvalidPredicate == null)
            {
                CallbackCache.FaceInvalidPredicate = new Func<FaceViewModel, bool>(CallbackCache.Instance.IsInvalidFace);
            }
            if (faces.Any<FaceViewModel>(CallbackCache.FaceInvalidPredicate))
            {
                throw new Exception();
            }
            if (CallbackCache.FaceValidPredicate == null)
            {
                CallbackCache.FaceValidPredicate = new Func<FaceViewModel, bool>(CallbackCache.Instance.IsValidFace);
            }
            return faces.Where<FaceViewModel>(CallbackCache.FaceValidPredicate).ToList<FaceViewModel>();
        }
        /// <summary>
        /// Keeps a running byte total of MetaDataArray.Length; a null file adds 0.
        /// </summary>
        private sealed class LengthAccumulator<T0>
        {
            public long TotalLength;
            internal void AddLength(PictureFile file)
            {
                TotalLength += file != null ? file.MetaDataArray.Length : 0L;
            }
        }
        /// <summary>
        /// Holds lazily created LINQ delegates and the instance methods they wrap. The fields are
        /// static inside a generic class, so each closed SelectorCache&lt;T0&gt; has its own set,
        /// and a delegate created for one T0 is not reused for another.
        /// </summary>
        [Serializable]
        private sealed class SelectorCache<T0>
        {
            public static readonly SelectorCache<T0> Instance = new SelectorCache<T0>();
            public static Func<T0, bool> PredicateSelector;
            public static Func<T0, PictureFile> PictureSelector;
            public static Func<PictureFile, IEnumerable<string>> KeywordsSelector;
            public static Func<string, string> KeywordTransform;
            public static Func<PictureFile, DateTime> DigitizedTimeSelector;
            public static Func<PictureFile, DateTime> LatestDigitizedTimeSelector;
            public static Func<PictureFile, long> LengthSelector;
            public static Func<PictureFile, bool> HasGpsWithoutLocationPredicate;
            public static Func<PictureFile, MetaData_GPS> GpsSelector;
            public static Func<PictureFile, IEnumerable<string>> IptcKeywordsSelector;
            internal bool IsPictureFile(T0 item)
            {
                return item is PictureFile;
            }
            internal PictureFile AsPictureFile(T0 item)
            {
                return item as PictureFile;
            }
            internal IEnumerable<string> GetKeywords(PictureFile file)
            {
                return file.GetKeywords();
            }
            internal string Identity(string value)
            {
                return value;
            }
            /// <summary>
            /// This method and GetLatestDigitizedTime return the same EXIF digitized time. Earliest
            /// versus latest is decided by the Min or Max call that uses them.
            /// </summary>
            internal DateTime GetDigitizedTime(PictureFile file)
            {
                return file.MetaDataArray.EXIF_TimeDigitized;
            }
            internal DateTime GetLatestDigitizedTime(PictureFile file)
            {
                return file.MetaDataArray.EXIF_TimeDigitized;
            }
            internal long GetFileLength(PictureFile file)
            {
                return file.MetaDataArray.Length;
            }
            /// <summary>
            /// Same test GetInfoForPicture applies to a single file: GPS present, not empty, and
            /// LocationId 0.
            /// </summary>
            internal bool HasGpsWithoutLocation(PictureFile file)
            {
                return file.MetaDataArray.GPS != null && !file.MetaDataArray.GPS.Empty && file.LocationId == 0;
            }
            internal MetaData_GPS GetGpsData(PictureFile file)
            {
                return file.MetaDataArray.GPS;
            }
            internal IEnumerable<string> GetIptcKeywords(PictureFile file)
            {
                return file.MetaDataArray.IPTC_Keywords;
            }
        }
        [Serializable]
        private sealed partial class CallbackCache
        {
            /// <summary>
            /// Shared instance whose methods back the delegates below. GetInfoForPicture and
            /// FilterFaces fill those delegates on first use, and they stay in the static fields
            /// afterwards.
            /// </summary>
            public static readonly CallbackCache Instance = new CallbackCache();
            public static Func<string, string> KeywordTransform;
            public static Func<FaceViewModel, bool> FaceInvalidPredicate;
            public static Func<FaceViewModel, bool> FaceValidPredicate;
        }
        /// <summary>
        /// Fills one InfoPanel2ViewModel from a group of picture files in separate steps. Info and
        /// Files must be set before any step runs. SetDateStart must run before SetDynamicGroup,
        /// because the latter reads Info.DateStart.
        /// </summary>
        private sealed class PhotoGroupBuilder<T0>
        {
            public InfoPanel2ViewModel Info;
            public List<PictureFile> Files;
            public ConcurrentDictionary<string, byte> KeywordSet;
            public Action<string> KeywordAction;
            internal void SetDateStart()
            {
                // With no files, DateStart keeps its current value; Min over an empty DateTime
                // sequence would throw.
                if (Files.Any<PictureFile>())
                {
                    if (SelectorCache<T0>.DigitizedTimeSelector == null)
                    {
                        SelectorCache<T0>.DigitizedTimeSelector = new Func<PictureFile, DateTime>(SelectorCache<T0>.Instance.GetDigitizedTime);
                    }
                    Info.DateStart = Files.Min<PictureFile, DateTime>(SelectorCache<T0>.DigitizedTimeSelector);
                }
            }
            internal void SetDateEndAndLocations()
            {
                if (Files.Any<PictureFile>())
                {
                    if (SelectorCache<T0>.LatestDigitizedTimeSelector == null)
                    {
                        SelectorCache<T0>.LatestDigitizedTimeSelector = new Func<PictureFile, DateTime>(SelectorCache<T0>.Instance.GetLatestDigitizedTime);
                    }
                    Info.DateEnd = Files.Max<PictureFile, DateTime>(SelectorCache<T0>.LatestDigitizedTimeSelector);
                }
                // Locations are fetched even when Files is empty; only the end date depends on
                // there being files.
                using (new DBSessionRead(DB.DBInstance))
                {
                    Info.Locations = DB.DBInstance.Executor.Geo_Get(Files);
                }
            }
            /// <summary>
            /// Sums every file's MetaDataArray.Length, and an empty Files gives 0. Example: files
            /// of 100, 250 and 50 bytes give 400.
            /// </summary>
            internal void SetLength()
            {
                if (SelectorCache<T0>.LengthSelector == null)
                {
                    SelectorCache<T0>.LengthSelector = new Func<PictureFile, long>(SelectorCache<T0>.Instance.GetFileLength);
                }
                Info.Length = Files.Sum<PictureFile>(SelectorCache<T0>.LengthSelector);
            }
            /// <summary>
            /// Collects the GPS objects of files with non-empty GPS data and LocationId 0 into a
            /// new list. This is the same rule used for a single picture.
            /// </summary>
            internal void SetGpsPoints()
            {
                if (SelectorCache<T0>.HasGpsWithoutLocationPredicate == null)
                {
                    SelectorCache<T0>.HasGpsWithoutLocationPredicate = new Func<PictureFile, bool>(SelectorCache<T0>.Instance.HasGpsWithoutLocation);
                }
                IEnumerable<PictureFile> withGps = Files.Where<PictureFile>(SelectorCache<T0>.HasGpsWithoutLocationPredicate);
                if (SelectorCache<T0>.GpsSelector == null)
                {
                    SelectorCache<T0>.GpsSelector = new Func<PictureFile, MetaData_GPS>(SelectorCache<T0>.Instance.GetGpsData);
                }
                Info.GPSPoints = withGps.Select<PictureFile, MetaData_GPS>(SelectorCache<T0>.GpsSelector).ToList<MetaData_GPS>();
            }
            /// <summary>
            /// Reads Info.DateStart. If SetDateStart has not run or found no files, it passes
            /// whatever value Info held, which is DateTime.MinValue for a new model.
            /// </summary>
            internal void SetDynamicGroup()
            {
                Info.DynamicGroup = Calretec.BusinessLogic.BODescription.GetLocationCaption(Files, Info.DateStart, new GroupInfo());
            }
            internal void SetFaces()
            {
                using (new DBSessionRead(DB.DBInstance))
                {
                    // FilterFaces may throw here; the using block still disposes the read session.
                    Info.Faces = InfoLine2Provider.FilterFaces(DB.DBInstance.Executor.Faces_GetDistinct(Files)).ToList<FaceViewModel>();
                }
            }
            /// <summary>
            /// Takes its own file array rather than Files, so keywords can be collected in batches.
            /// The HashSet removes duplicates within a batch, and TryAdd on KeywordSet ignores
            /// keywords added by earlier calls. Example: files with {a, b} and {b, c} add a, b and
            /// c; a later call with {c, d} adds only d.
            /// </summary>
            internal void CollectKeywords(PictureFile[] files)
            {
                if (SelectorCache<T0>.IptcKeywordsSelector == null)
                {
                    SelectorCache<T0>.IptcKeywordsSelector = new Func<PictureFile, IEnumerable<string>>(SelectorCache<T0>.Instance.GetIptcKeywords);
                }
                HashSet<string> keywords = files.SelectMany<PictureFile, string>(SelectorCache<T0>.IptcKeywordsSelector).ToHashSet<string>();
                // AddKeyword is wrapped in a delegate once, and that delegate is reused on later
                // calls.
                if (KeywordAction == null)
                {
                    KeywordAction = new Action<string>(AddKeyword);
                }
                keywords.ForEach<string>(KeywordAction);
            }
            internal void AddKeyword(string keyword)
            {
                // The byte value 0 is only a placeholder; the dictionary serves as a set of keys.
                KeywordSet.TryAdd(keyword, 0);
            }
        }
    }
}
