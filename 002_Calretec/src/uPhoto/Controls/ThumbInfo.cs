/*
 * Holds the display state of one thumbnail cell (its storage object, texture, raster, layout
 * rectangles, render options and loading stage) along with static helpers for it. ConvertList
 * turns a set of cells into their storage objects. IsPictureFileValid and
 * Check_LastWriteTime_IsChanged ask the database executor about the underlying picture file.
 * GetFrame and GetSquaredRectange derive drawing rectangles from DrawRect and
 * TextureBoundRectangle. IsCurrentFrame is the only member that raises PropertyChanged.
 */
namespace uPhoto.Controls
{
    using GLGDIPlus;
    using GraphicProcessor;
    using Calretec.BusinessLogic;
    using Sentry;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    using uCoreServices.Enumerations;
    using uCoreServices.Interfaces;
    using uStorage.Data;
    using static uStorage.DB;

    public partial class ThumbInfo : IRenameableItem, INotifyPropertyChanged
    {
        public static int counter;
        public string Name;
        public int FacesCounter;
        /// <summary>
        /// Storage object the cell stands for; ConvertList skips cells where it is null.
        /// </summary>
        public IThumbObject DBObject;
        public GLImage glImage;
        public SpecialEffect EffectType;
        /// <summary>
        /// Part of the texture that holds the image, in texture pixels. GetFrame scales it into
        /// screen space, and CreateThumbInfoEmpty starts it as the whole VisibleThumbSize square.
        /// </summary>
        public Rectangle TextureBoundRectangle;
        public Raster Raster;
        public int Index;
        public int NativeY;
        public Rectangle DrawRect;
        public Rectangle TextRectangle;
        public RenderEffect Effect;
        public bool IsVisible;
        public ThumbnailStage Stage;
        public bool IsValidResource;
        public bool IsProtected;
        public bool IsCoverValidated;
        public bool IsHidden;
        public GLRect FaceRect;
        private bool _IsCurrentFrame;
        /// <summary>
        /// Backing delegate for PropertyChanged, swapped with CompareExchange in the event
        /// accessors.
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged;

        public IThumbObject GetDBObject => 
            this.DBObject;

        /// <summary>
        /// Returns the storage objects in input order, dropping null cells and cells without a
        /// DBObject. Both counts are kept and, if either is above zero, reported once to Sentry as
        /// a warning instead of being thrown. Example: five cells where one is null and one lacks a
        /// DBObject give three objects and the message "null thumbs=1, null DBObjects=1".
        /// </summary>
        public static List<IThumbObject> ConvertList(IEnumerable<ThumbInfo> list)
        {
            ThumbInfo.ConvertListState state = new ThumbInfo.ConvertListState();
            state.result = new List<IThumbObject>();
            state.nullCount = 0;
            state.noDbObjectCount = 0;
            using (IEnumerator<ThumbInfo> enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ThumbInfo it = enumerator.Current;
                    if (it == null)
                    {
                        int num3 = state.nullCount;
                        state.nullCount = num3 + 1;
                    }
                    else if (it.DBObject == null)
                    {
                        int num4 = state.noDbObjectCount;
                        state.noDbObjectCount = num4 + 1;
                    }
                    else
                    {
                        state.result.Add(it.DBObject);
                    }
                }
            }
            if ((state.nullCount > 0) || (state.noDbObjectCount > 0))
            {
                SentrySdk.CaptureMessage(string.Format("ConvertList: null thumbs={0}, null DBObjects={1}", state.nullCount, state.noDbObjectCount), new Action<Scope>(state.ConfigureScope), SentryLevel.Warning);
            }
            return state.result;
        }

        /// <summary>
        /// Only PictureFile objects are checked, and every other kind is treated as valid. The
        /// executor receives the inverse of forceNetworkCheck, so the default false passes true.
        /// </summary>
        public static bool IsPictureFileValid(IThumbObject thumb, bool forceNetworkCheck = false)
        {
            if (!(thumb is PictureFile))
            {
                return true;
            }
            return uStorage.DB.DBInstance.Executor.Pic_TestPictureStreamExists(thumb as PictureFile, !forceNetworkCheck);
        }

        /// <summary>
        /// Objects that are not pictures get a new default FileChanges. Pictures are checked by the
        /// executor against their file's last write time.
        /// </summary>
        public static FileChanges Check_LastWriteTime_IsChanged(IThumbObject thumb)
        {
            if (!(thumb is PictureFile))
            {
                return new FileChanges();
            }
            return uStorage.DB.DBInstance.Executor.Check_LastWriteTimeOfFile_IsChanged(thumb as PictureFile);
        }

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so setting the same value
        /// twice raises it once.
        /// </summary>
        public bool IsCurrentFrame
        {
            get => 
                this._IsCurrentFrame;
            set
            {
                if (this._IsCurrentFrame != value)
                {
                    this._IsCurrentFrame = value;
                    this._PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsCurrentFrame"));
                }
            }
        }

        /// <summary>
        /// Adds and removes handlers without a lock. Each accessor builds the new delegate from a
        /// snapshot and installs it with CompareExchange. If another thread changed the field in
        /// between, it retries with the freshly read value, so a concurrent subscription is not
        /// lost.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._PropertyChanged, handler3, comparand);
                    if (ReferenceEquals(propertyChanged, comparand))
                    {
                        return;
                    }
                }
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
                while (true)
                {
                    PropertyChangedEventHandler source = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Remove(source, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._PropertyChanged, handler3, source);
                    if (ReferenceEquals(propertyChanged, source))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Screen rectangle of the visible image inside the cell. The full DrawRect comes back for
        /// ClearCell cells, when effect is anything but its default, or when the cell's own effect
        /// is FillFrame. Otherwise TextureBoundRectangle is scaled by DrawRect width divided by the
        /// texture size.
        /// </summary>
        public static Rectangle GetFrame(ThumbInfo thumb, RenderResizeEffect effect)
        {
            Rectangle textureBoundRectangle = thumb.TextureBoundRectangle;
            Rectangle drawRect = new Rectangle(thumb.DrawRect.X, thumb.DrawRect.Y, thumb.DrawRect.Width, thumb.DrawRect.Height);
            if (thumb.EffectType == SpecialEffect.ClearCell)
            {
                return drawRect;
            }
            // A non-default resize mode from the caller overrides the cell's own effect and skips
            // the scaling.
            if (effect != default(RenderResizeEffect))
            {
                return drawRect;
            }
            if ((thumb.Effect == null) || (thumb.Effect.ResizeEffect != RenderResizeEffect.FillFrame))
            {
                // The texture size comes from the raster when it reports one above zero, otherwise
                // from the GL image width, otherwise from the ThumbnailSize constant. Safe objects
                // always use 512.
                int num;
                if ((thumb.Raster != null) && (thumb.Raster.TextureSize > 0))
                {
                    num = thumb.Raster.TextureSize;
                }
                else if (thumb.glImage != null)
                {
                    num = thumb.glImage.Width;
                }
                else
                {
                    num = BasicConstant.ThumbnailSize;
                }
                if (thumb.DBObject is Safe)
                {
                    num = 0x200;
                }
                // Example: DrawRect (100, 50, 200, 200), size 256 and bounds (0, 32, 256, 192)
                // give scale 0.78125 and the frame (100, 75, 200, 150).
                double num2 = ((double) drawRect.Width) / ((double) num);
                // A size of zero makes the scale infinite or NaN, so Convert.ToInt32 throws and
                // the catch falls back to the unscaled DrawRect.
                try
                {
                    drawRect = new Rectangle(Convert.ToInt32((double) (drawRect.X + (textureBoundRectangle.X * num2))), Convert.ToInt32((double) (drawRect.Y + (textureBoundRectangle.Y * num2))), Convert.ToInt32((double) (textureBoundRectangle.Width * num2)), Convert.ToInt32((double) (textureBoundRectangle.Height * num2)));
                    return drawRect;
                }
                catch
                {
                    return new Rectangle(thumb.DrawRect.X, thumb.DrawRect.Y, thumb.DrawRect.Width, thumb.DrawRect.Height);
                }
            }
            return drawRect;
        }

        /// <summary>
        /// Square of the shorter side, centred along the longer side of TextureBoundRectangle.
        /// Example: bounds 300 wide by 200 high give X 50 with the bound's Y and a 200 by 200 size;
        /// the offset is counted from zero, not from the bound's X.
        /// </summary>
        public Rectangle GetSquaredRectange()
        {
            Rectangle rectangle;
            if (this.TextureBoundRectangle.Width >= this.TextureBoundRectangle.Height)
            {
                int num = (this.TextureBoundRectangle.Width - this.TextureBoundRectangle.Height) / 2;
                rectangle = new Rectangle(num, this.TextureBoundRectangle.Y, this.TextureBoundRectangle.Height, this.TextureBoundRectangle.Height);
            }
            else
            {
                int num2 = (this.TextureBoundRectangle.Height - this.TextureBoundRectangle.Width) / 2;
                rectangle = new Rectangle(this.TextureBoundRectangle.X, num2, this.TextureBoundRectangle.Width, this.TextureBoundRectangle.Width);
            }
            return rectangle;
        }

        /// <summary>
        /// Builds a cell with no texture whose bounds cover the whole VisibleThumbSize square. With
        /// skipResourceCheck true the cell is marked valid without a database call; otherwise
        /// IsPictureFileValid decides, and it reports true for objects that are not pictures.
        /// </summary>
        public static ThumbInfo CreateThumbInfoEmpty(IThumbObject thumbnail, bool skipResourceCheck = false)
        {
            return new ThumbInfo { 
                EffectType = thumbnail.GetEffectType(),
                TextureBoundRectangle = new Rectangle(0, 0, BasicConstant.VisibleThumbSize, BasicConstant.VisibleThumbSize),
                DBObject = thumbnail,
                IsValidResource = !skipResourceCheck ? IsPictureFileValid(thumbnail, false) : true
            };
        }

        private sealed partial class ConvertListState
        {
            /// <summary>
            /// Number of null cells met by ConvertList.
            /// </summary>
            public int nullCount;
            /// <summary>
            /// Number of cells that are present but have no DBObject.
            /// </summary>
            public int noDbObjectCount;
            public List<IThumbObject> result;
        }
    }
}
