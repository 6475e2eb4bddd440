/*
 * Keeps a library picture's record for protobuf-net serialization, with VideoFile serialized as a
 * subtype: file location, format, hash, metadata, file and sidecar times, faces, scenes and user
 * flags. SetFromFile or Init fill the record from a FileInfoExt. SetFileTimeAttributes copies the
 * disk times and length, plus the XMP sidecar's state, into the record and its metadata. Static
 * helpers total sizes and find date ranges over collections. Score adds metadata, rating, favorite
 * flag, faces, emotions, size and date into one ranking value, cached in fields that are not
 * serialized until InvalidateScore clears it.
 */
using GraphicProcessor;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.Interfaces;
using uCoreServices.IO;
using uCoreServices.Text;
using uStorage.ViewModel;

namespace uStorage.Data
{
    [ProtoInclude(100, typeof(VideoFile))]
    [ProtoContract]
    public partial class PictureFile : DbPhysical, IPictureFile, ICalendarObject_2, ITaggedObject, IFavoritedObject
    {
        /// <summary>
        /// The ProtoMember numbers identify each field in stored data, so changing or reusing a
        /// number stops existing data from reading back into the same field.
        /// </summary>
        [ProtoMember(1)] internal DateTime AddedDate;
        [ProtoMember(2)] internal TypeOfPath FileType;
        [ProtoMember(3)] internal string FileSecondPath;
        [ProtoMember(4)] internal BinaryFormat FileFormat;
        [ProtoMember(5)] public ulong Hash;

        [ProtoMember(6)] internal bool tagged;
        /// <summary>
        /// The constructor creates this object, so members that read metadata can use it without a
        /// null check on a freshly built instance.
        /// </summary>
        [ProtoMember(7)] public MetaData_GeneralItem MetaDataArray { get; internal set; }
        [ProtoMember(8)] internal DateTime LastWriteTimeOfFile;
        [ProtoMember(9)] internal DateTime CreationTimeOfFile;
        [ProtoMember(10)] public bool SidecarXMPPresent;


        [ProtoMember(11)] public bool EditedInternally; // When we apply changest internally
        [ProtoMember(12)] public string EditedOriginalFile;
        [ProtoMember(13)] internal DateTime XMPSidecarLastWriteTime;


        [ProtoMember(14)] public uCoreServices.Enumerations.FaceRecognitionState FacesState;
        [ProtoMember(15)] public DateTime FacesProcessingDate;
        /// <summary>
        /// This field has no ProtoMember tag, so it is not serialized and reverts to false on a
        /// deserialized copy.
        /// </summary>
        public bool FacesFailedToProcess;


        [ProtoMember(16)] internal int fileFirstPath;
        [ProtoMember(17)] internal bool favorite;

        [ProtoMember(18)] public int LocationId;
        public int Location => LocationId;

        public DateTime LastWriteTime => LastWriteTimeOfFile;
        public DateTime CreationTimeFile => CreationTimeOfFile;

        [ProtoMember(19)] public HashSet<int> Faces;

        [ProtoMember(20)] public List<SceneResult> Scenes;

        /// <summary>
        /// Faces and Scenes start as empty collections so callers can add to them without checking
        /// for null.
        /// </summary>
        public PictureFile()
        {
            fileFirstPath = 0;
            MetaDataArray = new MetaData_GeneralItem();
            tagged = false;

            Faces = new HashSet<int>();
            Scenes = new List<SceneResult>();
        }

        /// <summary>
        /// Sorting uses the EXIF digitized time, not the file-system creation time that
        /// CreationTimeFile exposes.
        /// </summary>
        public override DateTime SortDate
        {
            get { return MetaDataArray.EXIF_TimeDigitized; }
        }

        /// <summary>
        /// Unlike Init, this also records the first-path id and reads file times and length from
        /// disk through SetFileTimeAttributes.
        /// </summary>
        public void SetFromFile(FileInfoExt fileInfo, FirstPath newFirstPath)
        {
            AddedDate = DateTime.Now;
            FileType = TypeOfPath.Local;
            // The name comes from replacing the extension text in the file name with nothing, e.g.
            // "beach.jpg" gives "beach".
            Name = fileInfo.Name.Replace(fileInfo.Extension, "");
            fileFirstPath = newFirstPath.ObjID;
            FileSecondPath = fileInfo.Name;
            FileFormat = FAL.GetFileFormat(fileInfo);
            SetFileTimeAttributes(fileInfo.FullName);
        }

        public void SetFirstPath(FirstPath path)
        {
            fileFirstPath = path.objID;
        }

        public void SetSecondPath(FileInfoExt fileInfo)
        {
            FileSecondPath = fileInfo.Name;
            FileFormat = FAL.GetFileFormat(fileInfo);
        }

        /// <summary>
        /// Sets the name, second path and format but not the first path or file times, and returns
        /// the same instance so calls can be chained.
        /// </summary>
        public PictureFile Init(FileInfoExt fi)
        {
            AddedDate = DateTime.Now;
            FileType = TypeOfPath.Local;
            Name = TextFormatter.CutFileExtension(fi.Name);
            FileSecondPath = fi.Name;
            FileFormat = FAL.GetFileFormat(fi);
            return this;
        }

        public BinaryFormat PictureFormat
        {
            get { return FileFormat; }
        }

        public string GetFileSecondPath
        {
            get { return FileSecondPath; }
        }

        public DateTime CreationTime
        {
            get { return MetaDataArray.EXIF_TimeDigitized; }
        }
        public bool Tagged
        {
            get { return tagged; }
        }
        public bool Favorite
        {
            get { return favorite; }
        }

        public override SpecialEffect GetEffectType() { return SpecialEffect.Picture; }

        /// <summary>
        /// Sums the metadata Length values, which SetFileTimeAttributes fills from the file size;
        /// an empty sequence gives 0.
        /// </summary>
        public static long GetFilesSize(IEnumerable<PictureFile> files)
        {
            long filesSize = 0;
            foreach (var file in files)
                filesSize += file.MetaDataArray.Length;
            return filesSize;
        }

        /// <summary>
        /// With an empty sequence the outputs stay at their sentinels, so startDate is
        /// DateTime.MaxValue and endDate is DateTime.MinValue.
        /// </summary>
        public static void Calculate_Dates(IEnumerable<PictureFile> files, out DateTime startDate, out DateTime endDate)
        {
            endDate = DateTime.MinValue;
            startDate = DateTime.MaxValue;

            foreach (var file in files)
            {
                if (file.MetaDataArray.EXIF_TimeDigitized > endDate)
                    endDate = file.MetaDataArray.EXIF_TimeDigitized;
                if (file.MetaDataArray.EXIF_TimeDigitized < startDate)
                    startDate = file.MetaDataArray.EXIF_TimeDigitized;
            }
        }
        public List<string> GetKeywords()
        {
            // Returns the stored keyword list itself, so changes made by the caller change the
            // metadata.
            return MetaDataArray.IPTC_Keywords;
        }
        public string FlatKeywords()
        {
            // The keywords are copied before sorting so the stored order stays as it is;
            // ["sea","beach"] gives "beach, sea".
            var keywords = new List<string>(MetaDataArray.IPTC_Keywords);
            keywords.Sort();
            return string.Join(", ", keywords.ToArray()).Trim();
        }
        public FileAttribs GetFileTimeAttributes()
        {
            return new FileAttribs()
            {
                Changed = LastWriteTimeOfFile,
                Created = CreationTimeOfFile
            };
        }
        public void SetFileTimeAttributes(string path)
        {
            var p0 = new FileInfoExt(path);
            // If the file is missing, the earlier times and length are left unchanged.
            if (p0.Exists)
            {
                LastWriteTimeOfFile = p0.LastWriteTime;
                CreationTimeOfFile = p0.CreationTime;
                MetaDataArray.Length = p0.Length;
            }

            FileInfoExt fxmp = FileInfoExt.GetXMPSidecar(p0);
            // The sidecar flag is updated only when a sidecar FileInfoExt is returned; otherwise
            // its previous value is kept.
            if (fxmp != null)
                SidecarXMPPresent = fxmp.Exists;
            if (SidecarXMPPresent)
            {
                var attr = FileInfoExt.FastLastWriteTimeCheckSidecar(p0);
                if (attr != null)
                    XMPSidecarLastWriteTime = attr.Changed;
            }
        }

        /// <summary>The file's full path in the open library (InstanceExecutor.Pic_FullFilePath).</summary>
        public string FullFilePath => DB.DBInstance.Executor.Pic_FullFilePath(this);

        /// <summary>
        /// Joins the name from GetName with the extension after the last dot of FileSecondPath,
        /// e.g. "IMG_1.jpg" gives GetName() + ".jpg"; with no dot only the name is returned.
        /// </summary>
        public string GetFullFileName()
        {
            int LastDotIndex = FileSecondPath.LastIndexOf('.');

            if (LastDotIndex < 0)
                return GetName();
            return GetName() + '.' + FileSecondPath.Substring(LastDotIndex + 1, FileSecondPath.Length - LastDotIndex - 1);
        }

        /// <summary>
        /// A null argument throws; a FaceViewModel yields its File, and any other type yields null.
        /// </summary>
        public static PictureFile FromObject(object obj)
        {
            if (obj == null)
                throw new NullReferenceException();
            if (obj is PictureFile)
                return obj as PictureFile;
            if (obj is FaceViewModel)
                return (obj as FaceViewModel).File;
            return null;
        }

        // Compute a score for intelligent picture selection

        // Low weights for negative emotions.
        private static readonly double[] EmotionWeights = { 0, +12, +6, -4, -6, -6, -4 };

        
        /// <summary>
        /// Matched as case-insensitive substrings of EXIF_CameraModel in Score; a match adds 10
        /// points.
        /// </summary>
        private static readonly string[] CameraBrands = new string[]
{
    "canon", "nikon", "sony", "fujifilm", "panasonic", "lumix", "olympus",
    "pentax", "leica", "hasselblad", "ricoh", "sigma", "gopro", "dji", "insta360", "akaso",
    "minolta", "konica", "kodak", "casio", "mamiya", "phase one", "polaroid",

    // Mobile phone brands with camera
    "iphone", "samsung", "pixel", "google", "xiaomi", "redmi", "huawei",
    "honor", "oppo", "vivo", "oneplus", "realme"
};
#pragma warning disable CA1822
        /// <summary>
        /// Approximates the day of year as (month-1)*30+day and scales its distance from 196 by
        /// 0.3; 15 July gives |196-180-15|*0.3 = 0.3, while 1 January gives 195*0.3 = 58.5.
        /// </summary>
        internal double DateScore => Math.Abs(196 - (MetaDataArray.EXIF_TimeDigitized.Month - 1) * 30 - MetaDataArray.EXIF_TimeDigitized.Day) * 0.3f;
        /// <summary>
        /// Takes up to five faces with the largest W*H and adds the EmotionWeights entry for each
        /// face's emotion; values past the table's end add 0.
        /// </summary>
        internal double EmotionScore => MetaDataArray.Faces.OrderByDescending(x => x.W * x.H).Take(5).Sum(x => x.Emotion < EmotionWeights.Length ? EmotionWeights[(int)x.Emotion] : 0);
        /// <summary>
        /// Up to five largest faces contribute an area sum that treats half the width as a circle
        /// radius, raised to a power that grows with face count, plus terms for the count itself;
        /// with no faces every term is 0.
        /// </summary>
        internal double FacesScore => (Math.Pow(MetaDataArray.Faces.OrderByDescending(x => x.W * x.H).Take(5).Sum(x => (double)(x.W / 2 * x.W / 2 * Math.PI)) * 17, 0.5 + Math.Pow(Math.Min(5, MetaDataArray.Faces.Count) * 0.85, 1.6))
            + Math.Pow(Math.Min(MetaDataArray.Faces.Count, 6), 1.5) * 6f + MetaDataArray.Faces.Count * 35f);

        /// <summary>
        /// Setting CacheState to 0 makes the next Score read recompute instead of returning
        /// ScoreCached.
        /// </summary>
        public void InvalidateScore() => CacheState = 0;

        /// <summary>
        /// CacheState 1 marks ScoreCached as valid; because both fields are ProtoIgnore, a
        /// deserialized instance starts at 0 and recomputes.
        /// </summary>
        [ProtoIgnore]
        public int CacheState;
        [ProtoIgnore]
        public double ScoreCached;

        /// <summary>
        /// Computes a user-centric score based on photo metadata and behavior.
        /// Scores can range from negative (undesirable) to very positive (ideal photos).
        /// </summary>
        public double Score
        {
            get
            {
                // The cached value is returned until InvalidateScore runs, even if the metadata or
                // favorite flag has changed since.
                if (CacheState == 1)
                    return ScoreCached;

                // A missing camera model becomes an empty string, so no brand matches.
                string camera = MetaDataArray.EXIF_CameraModel ?? "";

                // Worked parts: 5 keywords add 0.5; rating 4 adds 40 but rating 3 adds 0; a
                // 900,000-byte file adds log(10)*15, about 34.5. Location needs both SubLocation
                // and City, and a whitespace-only caption adds nothing. Video files lose 100
                // points.
                ScoreCached =
                    // Keyword richness – more IPTC keywords = more meaningful
                    (MetaDataArray.IPTC_Keywords?.Count ?? 0) / 10f +

                    // Ratings – star ratings directly indicate favorites
                    (MetaDataArray.Rating >= 4 ? MetaDataArray.Rating * 10 : 0) +

                    // Manually favorited
                    (Favorite ? 100 : 0) +

                    // Faces – photos with meaningful faces are more valuable
                    FacesScore +

                    // Emotion
                    EmotionScore +

                    // File size – larger files = more detailed image content
                    Math.Log(1 + MetaDataArray.Length / 100_000.0) * 15 +

                    // Custom rendered (edited) – non-auto-processed, user-edited
                    (MetaDataArray.EXIF?.CustomRendered == 8 ? 50 : 0) +

                    // Professional camera brands correlate with intentional shots
                    (CameraBrands.Any(brand => camera.Contains(brand, StringComparison.OrdinalIgnoreCase)) ? 10 : 0) +

                    // IPTC location data – organized/geotagged photos are more user-valued
                    (MetaDataArray.IPTC != null && !String.IsNullOrEmpty(MetaDataArray.IPTC.SubLocation)
                    && !string.IsNullOrEmpty(MetaDataArray.IPTC.City) ? 20 : 0) +

                    // Captions – photos with descriptions/captions are more meaningful
                    (!String.IsNullOrEmpty(MetaDataArray.Caption) && !string.IsNullOrWhiteSpace(MetaDataArray.Caption) ? 20 : 0) -

                    // Date deviation – photos close to the ideal date (196) are more representative
                    // Assume 196 = summer peak (July ~19); decays linearly with distance
                    DateScore -
                    ((this is IVideoFile) ? 100 : 0);

                CacheState = 1;
                return ScoreCached;
            }
        }
#pragma warning restore CA1822
    }
}
