using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Imaging;
using Calretec.BusinessLogic;
using Calretec.UI.UIBlocks;
using GLGDIPlus;
using GraphicProcessor;
using uCoreServices.Interfaces;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.ViewModel;

namespace uPhoto.Controls
{
    /// <summary>
    /// The people a face can be given: those whose name contains the typed text (all of them for an
    /// empty text), by name; unnamed clusters only when asked for.
    /// </summary>
    public static class FaceExtensions
    {
        public static IEnumerable<PersonItemModel> PersonsAll(string query, bool withUnnamed)
        {
            var executor = DB.DBInstance.Executor;
            List<Person> persons = withUnnamed ? executor.Faces_GetPersonsWithUnnamed() : executor.Faces_GetPersons();
            return persons
                .Where(p => string.IsNullOrEmpty(query) || (p.Name ?? string.Empty).IndexOf(query, StringComparison.CurrentCultureIgnoreCase) >= 0)
                .OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(p => new PersonItemModel { Person = p, ImageUrl = p.ThumbnailUrl })
                .ToList();
        }
    }

    /// <summary>
    /// The face handles and buttons the photo viewer draws over a face, made once from the
    /// program's image resources; a resource that is missing gives a blank image.
    /// </summary>
    internal static class FaceImages
    {
        private static readonly Dictionary<string, GLImage> images = new Dictionary<string, GLImage>();

        internal static GLImage CloseFaceBlur => Get(nameof(CloseFaceBlur));
        internal static GLImage CloseFaceImage => Get(nameof(CloseFaceImage));
        internal static GLImage FaceAreaGrip => Get(nameof(FaceAreaGrip));
        internal static GLImage FaceAreaGripActive => Get(nameof(FaceAreaGripActive));
        internal static GLImage Fr_IsThisCorrect_Yes => Get(nameof(Fr_IsThisCorrect_Yes));
        internal static GLImage Fr_IsThisCorrect_Yes_S => Get(nameof(Fr_IsThisCorrect_Yes_S));
        internal static GLImage Fr_IsThisCorrect_No => Get(nameof(Fr_IsThisCorrect_No));
        internal static GLImage Fr_IsThisCorrect_No_S => Get(nameof(Fr_IsThisCorrect_No_S));

        private static GLImage Get(string name)
        {
            lock (images)
            {
                if (!images.TryGetValue(name, out GLImage image))
                {
                    Bitmap bitmap = ImageResources.Get(name);
                    image = bitmap != null ? new GLImage(bitmap, false, true) : new GLImage(1, 1);
                    images[name] = image;
                }
                return image;
            }
        }
    }

    /// <summary>
    /// The face boxes of the photo in the viewer; SaveChanges writes the edited ones back.
    /// </summary>
    public sealed class FaceRectangles : List<GLRect>
    {
        public FaceRectangles()
        {
        }

        public FaceRectangles(IEnumerable<GLRect> faces) : base(faces)
        {
        }

        /// <summary>Saves every face box changed since the last save.</summary>
        public void SaveChanges(IThumbObject file)
        {
            foreach (GLRect face in this.Where(f => f.Dirty).ToList())
            {
                face.SaveChanges(face.ViewModel);
            }
        }
    }

    public static class ViewerFaceExtensions
    {
        /// <summary>
        /// Whether the photo's file can be read (skipNetwork: a file on a network share counts as
        /// present without being looked at).
        /// </summary>
        public static bool TestPictureStreamExists(this IPictureFile file, bool skipNetwork)
        {
            if (file is FaceViewModel face)
            {
                return DB.DBInstance.Executor.FaceViewModel_TestPictureStreamExists(face, skipNetwork);
            }
            return DB.DBInstance.Executor.Pic_TestPictureStreamExists(file as PictureFile, skipNetwork);
        }

        /// <summary>Answers a suggested name: confirmed takes it, otherwise it is rejected.</summary>
        public static Person SaveChanges(this FaceViewModel face, bool confirmed)
        {
            return DB.DBInstance.ExecCommand(new Face_SuggestionDecision(face, confirmed));
        }

        /// <summary>
        /// Writes a changed face box back: a deleted face is taken off its file; otherwise its box
        /// goes into the file's face metadata (as centre and size, turned back to the file's own
        /// orientation) and a changed name renames the face.
        /// </summary>
        public static void SaveChanges(this GLRect rect, FaceViewModel face)
        {
            if (face == null)
            {
                return;
            }
            if (rect.Deleted)
            {
                DB.DBInstance.ExecCommand(new Face_RemoveFromFile(face.Face, face.File));
            }
            else
            {
                MetaData_Face metadata = face.MetaDataArray?.Faces.FirstOrDefault(m => m.FaceObjectId == face.Face.ObjID);
                if (metadata != null && !rect.New)
                {
                    RectangleF stored = rect.Rectangle.Normalize(new RectangleF(0, 0, 1, 1), face.File.MetaDataArray.EXIF_Orientation);
                    metadata.W = stored.Width;
                    metadata.H = stored.Height;
                    metadata.X = stored.X + stored.Width / 2;
                    metadata.Y = stored.Y + stored.Height / 2;
                }
                if (!string.IsNullOrEmpty(rect.Text) && rect.Text != face.Person?.Name)
                {
                    DB.DBInstance.ExecCommand(new PictureFile_RenameFaceToNew(face.Face, rect.Text));
                }
            }
            rect.Dirty = false;
            rect.New = false;
        }

        /// <summary>The part of the photo the face box covers, cut out of the file.</summary>
        public static Image SelectImage(this GLRect rect, IThumbObject file)
        {
            string path = (file as IPictureFile)?.GetFullFileName();
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                return null;
            }
            using (var source = new Bitmap(path))
            {
                Rectangle area = Rectangle.Intersect(rect.Project(source.Size), new Rectangle(Point.Empty, source.Size));
                return area.Width > 0 && area.Height > 0 ? source.Clone(area, source.PixelFormat) : null;
            }
        }

        /// <summary>
        /// The face box as shown: its stored centre and size made a box and turned by the photo's
        /// EXIF orientation (6 a quarter turn clockwise, 3 a half turn, 8 three quarters).
        /// </summary>
        public static RectangleF ToDisplayRectangle(MetaData_Face face, int orientation)
        {
            var box = new RectangleF(face.X - face.W / 2, face.Y - face.H / 2, face.W, face.H);
            return Geometry.RotateRectangle(box, new RectangleF(0, 0, 1, 1), RectangleFExtensions.RotationOf(orientation));
        }
    }
}
