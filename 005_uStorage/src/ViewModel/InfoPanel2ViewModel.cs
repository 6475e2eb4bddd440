/*
 * Two field-only classes with no constructors or methods hold the values that describe a thumb
 * object and its parent: file, camera and exposure details, title and dates, keywords, video
 * metadata, faces and maker tags.
 */
using GraphicProcessor;
using System;
using System.Collections.Generic;
using uCoreServices.Interfaces;
using uCoreServices.Enumerations;

namespace uStorage.ViewModel
{
    public class InfoPanel2ViewModel
    {
        public IThumbObject Model;
        public IThumbObject Parent;

        public string CameraModel;
        public string LensModel;
        public int ImageWidth;
        public int ImageHeight;
        public Int64 Length;
        public BinaryFormat FileFormat;

        public string ISO;
        public string Focus;
        public string ExposureBias;
        public string Shutter;
        public string Apperture;

        public string Title;
        public DateTime Date;
        public string Description;

        /// <summary>
        /// Unset DateTime fields remain DateTime.MinValue, since nothing here initializes them.
        /// </summary>
        public DateTime DateStart;
        public DateTime DateEnd;

        public Int32 Count;
        public Boolean Multiple;
        public Boolean Image;
        public Boolean IsEmpty;

        /// <summary>
        /// Starts null; no constructor creates this or the other lists.
        /// </summary>
        public List<String> Keywords;

        public MetaData_VideoItem VideoMetadata;

        public List<FaceViewModel> Faces;
        public List<MakerTagModel> MakerTags;
    }

    public class MakerTagModel
    {
        public String Name;
        public String Value;
        public Int32 Id;
    }
}
