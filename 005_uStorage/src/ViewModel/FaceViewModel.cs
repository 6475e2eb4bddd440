/*
 * Adapts a face and its picture file to the thumbnail, confirmation and calendar interfaces used
 * for face thumbnails. FaceViewModel forwards file data such as format, metadata, keywords and
 * dates to the wrapped PictureFile, and builds the caption and confirmation state from Person,
 * HypothesisPerson, Hypothesis and ConfirmState. FaceMatch, FileFaceChanges and FileFaceChange are
 * plain holders that pair Face records with metadata faces and sort them into added, matched,
 * moved, renamed or removed groups.
 */
using System;
using System.Collections.Generic;
using GraphicProcessor;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using static uPhoto.TR;
using uStorage.Data;

namespace uStorage.ViewModel
{
    public class FaceViewModel : IThumbObject, IConfirmedObject, ICalendarObject_2, IPictureFile
    {
        /// <summary>
        /// Starts at the enum's default value and is set from outside; GetConfirmState and
        /// HasDecision read it.
        /// </summary>
        public ThumbConfirmation ConfirmState;
        public Person Person;
        /// <summary>
        /// When true, HypothesisPerson is the person shown in confirmed and rejected captions
        /// instead of Person.
        /// </summary>
        public bool Hypothesis;
        public Person HypothesisPerson;
        public Person NewPerson;
        public string NewPersonName;
        public object Tag;
        public PictureFile _file;
        private Face _face;

        public int ObjID { get => _face.objID; }
        public uCoreServices.Enumerations.BinaryFormat PictureFormat { get => File.PictureFormat; }
        /// <summary>
        /// Returns null when no file is set; the other forwarders to File require one.
        /// </summary>
        public MetaData_GeneralItem MetaDataArray { get => File?.MetaDataArray; }
        public string FlatKeywords()
        {
            return File.FlatKeywords();
        }
        public string GetFullFileName()
        {
            return File.GetFullFileName();
        }
        public PictureFile File { get { return _file; } }
        public Face Face { get { return _face; } }
        /// <summary>
        /// Reads Person.Unnamed, so Person must be set.
        /// </summary>
        public bool UnnamedCluster => Person.Unnamed;
        /// <summary>
        /// A non-hypothesis face with no person or an unnamed one starts as None, one with a named
        /// person as Confirmed, and any hypothesis as Undefined.
        /// </summary>
        public ThumbConfirmation InitialConfirmState
        {
            get
            {
                if (!Hypothesis)
                {
                    if (Person == null || Person.Unnamed)
                    {
                        return ThumbConfirmation.None;
                    }
                    else
                    {
                        return ThumbConfirmation.Confirmed;
                    }
                }
                else
                {
                    return ThumbConfirmation.Undefined;
                }
            }
        }
        public bool HasDecision
        {
            get
            {
                // Counts as decided once rejected, deleted or rejected as unnamed, or when a
                // hypothesis has been confirmed; a plain confirmed face is not a decision.
                return
                (ConfirmState == ThumbConfirmation.Rejected
                || ConfirmState == ThumbConfirmation.Deleted
                || ConfirmState == ThumbConfirmation.RejectedAsUnnamed
                )
                || (Hypothesis && ConfirmState == ThumbConfirmation.Confirmed);
            }
        }
        /// <summary>
        /// Always 0 for faces.
        /// </summary>
        public int Location { get => 0; }
        public FaceViewModel(PictureFile file, Face face)
        {
            _file = file;
            _face = face;
        }
        /// <summary>
        /// Built from the face's objID, so face 42 maps to 42.jpg in the faces thumbnail folder.
        /// </summary>
        public string ThumbnailUrl { get { return System.IO.Path.Combine(uCoreServices.ThumbnailsEngine.PathFaces, $"{ObjID}.jpg"); } }
        /// <summary>
        /// With no Person, or a Person whose cover id is null, the file name becomes 0.jpg.
        /// </summary>
        public string PersonCoverSmallThumbnailUrl { get { string path = uCoreServices.ThumbnailsEngine.PathFaces; return System.IO.Path.Combine(path, $"{Person?.CoverFaceId ?? 0}.jpg"); } }

        public DateTime CreationTime { get => File.CreationTime; }
        public DateTime SortDate { get => File.CreationTime; }

        public string GetDescription()
        {
            return "";
        }

        public SpecialEffect GetEffectType()
        {
            return SpecialEffect.People;
        }

        public string GetName()
        {
            // Falls back to the picture file's name when no person is assigned.
            return Person == null ? File.Name : Person.Name;
        }
        public Tuple<string, ThumbConfirmation> GetConfirmHoverState(bool noReject)
        {
            // noReject is ignored; the hover text matches the regular state.
            return GetConfirmState();
        }

        public Tuple<string, ThumbConfirmation> GetConfirmState()
        {
            if (ConfirmState == ThumbConfirmation.None)
            {
                return new Tuple<string, ThumbConfirmation>(string.Empty, ConfirmState);
            }
            else if (ConfirmState == ThumbConfirmation.Undefined)
            {
                // Faces is the localized text class reached through the static uPhoto.TR import.
                return new Tuple<string, ThumbConfirmation>(Faces.click_to_confirm, ConfirmState);
            }
            else if (ConfirmState == ThumbConfirmation.Confirmed)
            {
                // A hypothesis shows the suggested person's name, otherwise the assigned person's;
                // the chosen one must be set.
                return new Tuple<string, ThumbConfirmation>(Hypothesis ? HypothesisPerson.Name : Person.Name, ConfirmState);
            }
            else if (ConfirmState == ThumbConfirmation.Deleted)
            {
                return new Tuple<string, ThumbConfirmation>(Faces.deleted, ThumbConfirmation.Deleted);
            }
            else if (ConfirmState == ThumbConfirmation.Rejected)
            {
                if (this.Hypothesis)
                {
                    return new Tuple<string, ThumbConfirmation>(string.Format(Faces.Not_0, HypothesisPerson.Name), ConfirmState);
                }
                else
                {
                    // Unnamed clusters and empty names show the removed text; named people show
                    // the Not_0 text filled in with the name.
                    return new Tuple<string, ThumbConfirmation>((UnnamedCluster || string.IsNullOrEmpty(Person.Name)) ? Faces.removed : string.Format(Faces.Not_0, Person.Name), ConfirmState);
                }
            }
            else if (ConfirmState == ThumbConfirmation.RejectedAsUnnamed)
            {
                // Shows the name typed for the new person, which can be null if none was entered.
                return new Tuple<string, ThumbConfirmation>(NewPersonName, ConfirmState);
            }

            // Reached for any state not handled above, giving an empty caption.
            return new Tuple<string, ThumbConfirmation>(string.Empty, ConfirmState);
        }
    }
    public class FaceMatch
    {
        public Face Face;
        public Person Person;
        public GraphicProcessor.MetaData_Face Metadata;
    }
    /// <summary>
    /// Each list starts empty; Added holds metadata faces with no Face record, while Removed holds
    /// Face records with no metadata.
    /// </summary>
    public class FileFaceChanges
    {
        public List<GraphicProcessor.MetaData_Face> Added = new();
        public List<FaceMatch> Matched = new();
        public List<FaceMatch> PositionChanged = new();
        public List<FaceMatch> Renamed = new();
        public List<Face> Removed = new();
    }
    public class FileFaceChange
    {
        public GraphicProcessor.MetaData_Face Metadata;
        public Face Face;
    }
}
