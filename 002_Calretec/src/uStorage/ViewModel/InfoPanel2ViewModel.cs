/*
 * Defines the data behind the info panel. InfoPanel2ViewModel is a flat set of public fields for
 * the selected item or group, covering text, dates, counts, file and camera details, faces,
 * keywords, locations and GPS points. Its only logic is IsSingle and the static GetFileExtension
 * helper. FaceDebugInfo groups the identifiers and pixel area of one face.
 */
using System.Collections.Generic;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uPhoto.Controls;
using uStorage.Data;
using GraphicProcessor;
using GraphicProcessor.Exif;
using Calretec.Models;

namespace uStorage.ViewModel
{
    public class FaceDebugInfo
    {
        public int FaceId;
        public int FileId;
        public int PixelArea;
        public int PersonId;
        public bool PersonUnnamed;
        public int PersonCoverFaceId;
        /// <summary>
        /// Starts as an empty list, so it is not null unless reassigned.
        /// </summary>
        public List<int> ClusterFaceIds = new();
    }
}

namespace uStorage.ViewModel
{
    public class InfoPanel2ViewModel
    {
        public IThumbObject Model;
        public IThumbObject Parent;
        public List<IThumbObject> Selection;

        // Camera metadata (Photo)
        public string CameraModel;
        public string CameraMaker;
        public string LensModel;
        public int ImageWidth;
        public int ImageHeight;
        public long Length;
        public BinaryFormat FileFormat;
        public string ISO;
        public string Focus;
        public string ExposureBias;
        public string Shutter;
        public string Apperture;

        // Text fields
        public string Title;
        public System.DateTime Date;
        public string Caption;
        public string Description;
        public string Headline;
        public string Subline;
        public string Location;
        public System.DateTime DateStart;
        public System.DateTime DateEnd;
        public int Count;

        // Flags
        public bool Multiple;
        public bool Image;
        public bool IsEmpty;

        // Dynamic group & backlink
        public GroupInfo DynamicGroup;
        /// <summary>
        /// Created together with the view model, so it is non-null unless replaced.
        /// </summary>
        public Calretec.Models.SelectionDescriptor Descriptor = new Calretec.Models.SelectionDescriptor();

        /// <summary>
        /// True only when neither Multiple nor IsEmpty is set; with both left false, the default,
        /// the model counts as single.
        /// </summary>
        public bool IsSingle => !Multiple && !IsEmpty;

        // Keyword list
        public List<string> Keywords;

        public MetaData_VideoItem VideoMetadata;
        public List<FaceViewModel> Faces;

        public float? FaceConfidence;
        public uStorage.Data.FaceSource? FaceSource;
        public float? FaceSharpness;
        public FaceDebugInfo FaceDebug;

        /// <summary>
        /// Returns the text after the last occurrence of the separator from StringDecoder.Decode.
        /// It returns empty when the separator is missing, is the first character, or is the last
        /// character. Example: a separator at index 4 in an 8-character path gives Substring(5, 3).
        /// </summary>
        public static string GetFileExtension(string path)
        {
            int num = path.LastIndexOf(StringDecoder.Decode(-1501275922));
            if (num <= 0 || num >= path.Length - 1)
            {
                return string.Empty;
            }
            return path.Substring(num + 1, path.Length - num - 1);
        }

        public List<MakerTagModel> MakerTags;
        public List<Location> Locations;
        public List<MetaData_GPS> GPSPoints;
        public ExifTagCollection ExifTags;

        public bool CanAddKeywords;
    }
}
