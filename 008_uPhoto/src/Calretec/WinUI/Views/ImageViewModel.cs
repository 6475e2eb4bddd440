using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Calretec.ViewModels;
using Microsoft.UI.Xaml;
using uCoreServices;
using uPhoto.Controls;
using uStorage.ViewModel;

namespace Calretec.WinUI.ViewModels
{
    /// <summary>
    /// State of a photo view (viewer or slideshow): the browsing state it shows, the zoom and the
    /// position of the image in the view, the pointer state of the face editing, and the slideshow
    /// commands the view binds its panel to.
    /// </summary>
    public sealed class ImageViewModel
    {
        public ImageViewModel(uState state)
        {
            State = state;
        }

        /// <summary>The browsing state whose selection the view shows.</summary>
        public uState State { get; set; }

        /// <summary>The view that shows this model.</summary>
        public Calretec.WinUI.ImageView View { get; set; }

        public ImageViewMode OrthoMainMode { get; set; }

        public DrawFlags DrawFlags { get; } = new DrawFlags();

        /// <summary>The view refuses zoom and panning while locked.</summary>
        public bool Locked { get; set; }

        public Windows.UI.Color BackgroundColor { get; set; } = new Windows.UI.Color { A = 255 };

        /// <summary>Zoom factor; 1 shows the image at its pixel size.</summary>
        public double Scale { get; set; } = 1.0;

        /// <summary>Size of the image at scale 1, in pixels.</summary>
        public Size NormalizedSize { get; set; }

        /// <summary>Size of the image at the current scale, in view pixels.</summary>
        public Size CurrentImageSize { get; set; }

        /// <summary>Side of one texture tile at the current scale, in view pixels.</summary>
        public int BlockSize { get; set; }

        /// <summary>Top-left corner of the image in the view, in view pixels.</summary>
        public Point Shift { get; private set; }

        public void SetShift(int x, int y)
        {
            Shift = new Point(x, y);
        }

        /// <summary>The photo shown: its decode state, tiles and thumbnail.</summary>
        public OrthoState CurrentFrame { get; set; } = new OrthoState();

        public OrthoViewMode OrthoSubMode { get; set; }

        /// <summary>What lies under the pointer, from the last pointer move.</summary>
        public OrthoHitInfo HitTest { get; set; } = new OrthoHitInfo();

        public OrthoHitInfo _ortoHitTest;

        /// <summary>The face boxes of the photo shown.</summary>
        public FaceRectangles Faces { get; set; } = new FaceRectangles();

        /// <summary>Shows the faces found on the photo: each face box visible, named after its person.</summary>
        public void FillFaces(List<FaceViewModel> faces)
        {
            Faces = new FaceRectangles(FacesToRectangles(faces, this));
        }

        /// <summary>
        /// The face boxes of the given faces, as shown on the photo (turned by its orientation).
        /// A face whose file holds no box for it is left out.
        /// </summary>
        public static List<GLRect> FacesToRectangles(List<FaceViewModel> faces, ImageViewModel model)
        {
            var result = new List<GLRect>();
            foreach (FaceViewModel face in faces)
            {
                var metadata = face.MetaDataArray?.Faces.FirstOrDefault(m => m.FaceObjectId == face.Face.ObjID);
                if (metadata == null)
                {
                    continue;
                }
                result.Add(new GLRect
                {
                    ViewModel = face,
                    Text = face.Person?.Name ?? string.Empty,
                    Rectangle = ViewerFaceExtensions.ToDisplayRectangle(metadata, face.MetaDataArray.EXIF_Orientation),
                    Visible = true,
                });
            }
            return result;
        }

        /// <summary>The face whose name is being typed in the dropdown.</summary>
        public GLRect RenamingFace;

        /// <summary>The face being moved or resized with the pointer.</summary>
        public GLRect ResizingFaceObj;

        /// <summary>A face drawn even with face boxes off (the one picked in the people list).</summary>
        public FaceViewModel HighlightFace;

        public PersonsDropdown _personsDropdown;

        /// <summary>The people offered when a face is named.</summary>
        public List<PersonItem> Persons;

        public Point moMouseDown;

        public Point moMouseDownPoint;

        public Point moMouseCurrentPoint = new Point(-1, -1);

        public bool mbMouseDown;

        public bool _traverseKeyPressed;

        public bool MovingFace;

        public Point MovingFacePoint;

        public bool ResizingFace;

        public Visibility SlideshowPanelVisibility { get; set; } = Visibility.Collapsed;

        public Visibility MediaPlayerGridVisibility { get; set; } = Visibility.Collapsed;

        /// <summary>Glyph of the slideshow start/pause button.</summary>
        public string SlideshowButtonGlyph { get; set; }

        public Action OnSlideshowBegin { get; set; }

        public Action OnSlideshowExit { get; set; }

        public Action OnSlideshowForward { get; set; }

        public Action OnSlideshowBackward { get; set; }

        public Action OnSlideshowStartPause { get; set; }

        /// <summary>Sets the slideshow interval, in seconds.</summary>
        public Action<int> OnSlideshowInterval { get; set; }
    }
}
