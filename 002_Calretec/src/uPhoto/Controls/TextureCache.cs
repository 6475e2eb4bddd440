/*
 * Pools square GLImage textures of one fixed size so thumbnails can borrow and return them.
 * AddTextures creates images on the shared CanvasDevice and records each one in both the Free
 * stack and the AllTextures set. Take pops from Free and grows the pool by one when it is empty;
 * Release pushes a thumb's texture back only if this pool created it. AddTextures, Take, Release
 * and Dispose all hold SyncObject while they change the collections.
 */
namespace uPhoto.Controls
{
    using GLGDIPlus;
    using Microsoft.Graphics.Canvas;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class TextureCache : IDisposable
    {
        /// <summary>
        /// Textures ready to hand out; Take and Release both work on its top.
        /// </summary>
        private readonly Stack<GLImage> Free;
        /// <summary>
        /// Every texture this pool created, whether taken or free; Release uses it to reject images
        /// from elsewhere.
        /// </summary>
        private readonly HashSet<GLImage> AllTextures;
        private readonly int _Dimension;
        /// <summary>
        /// Number of textures created so far. UsedCount subtracts the free count from it, so 10
        /// created with 3 free reports 7 in use.
        /// </summary>
        private int _TotalCount;
        private readonly object SyncObject;

        /// <summary>
        /// Creates initialCount textures up front, and the pool starts with all of them free.
        /// </summary>
        public TextureCache(int initialCount, int dimension, nint scan0 = 0)
        {
            this.Free = new Stack<GLImage>();
            this.AllTextures = new HashSet<GLImage>();
            this.SyncObject = new object();
            this._Dimension = dimension;
            this.AddTextures(initialCount);
        }

        public int Dimension =>
            this._Dimension;

        public int FreeCount =>
            this.Free.Count;

        public int UsedCount =>
            (this._TotalCount - this.Free.Count);

        private void AddTextures(int count)
        {
            // The device is fetched outside the lock, and the loop then creates textures one at a
            // time under it. The lock is reentrant, which lets Take call this method while already
            // holding it.
            CanvasDevice device = CanvasDevice.GetSharedDevice();
            lock (this.SyncObject)
            {
                for (int i = 0; i < count; i++)
                {
                    GLImage item = new GLImage(this._Dimension, this._Dimension, device);
                    this.Free.Push(item);
                    this.AllTextures.Add(item);
                    this._TotalCount++;
                }
            }
        }

        /// <summary>
        /// An empty pool grows by one before the pop, so the pop always has an item.
        /// </summary>
        public GLImage Take(ThumbInfo thumb = null)
        {
            lock (this.SyncObject)
            {
                if (this.Free.Count == 0)
                {
                    this.AddTextures(1);
                }
                return this.Free.Pop();
            }
        }

        /// <summary>
        /// Returns false for a null thumb, a thumb without a texture, or a texture this pool did
        /// not create, and returns true otherwise.
        /// </summary>
        public bool Release(ThumbInfo thumb)
        {
            if (thumb?.glImage == null)
            {
                return false;
            }
            GLImage image = thumb.glImage;
            lock (this.SyncObject)
            {
                if (this.AllTextures.Contains(image))
                {
                    // A texture that is already on the Free stack is not pushed again, so a
                    // repeated release does not put it on the stack twice. This check is a linear
                    // scan of the stack.
                    if (this.Free.Contains(image))
                    {
                        return true;
                    }
                    this.Free.Push(image);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Calls Free on each idle texture first, then passes every texture still held elsewhere to
        /// the cached FreeImage action, and finally resets the set and the count.
        /// </summary>
        public void Dispose()
        {
            lock (this.SyncObject)
            {
                while (this.Free.Count > 0)
                {
                    GLImage image = this.Free.Pop();
                    image.Free();
                    this.AllTextures.Remove(image);
                }
                this.AllTextures.ForEach<GLImage>(TextureCache.DisposeDelegateCache.CachedFreeAction ?? (TextureCache.DisposeDelegateCache.CachedFreeAction = new Action<GLImage>(TextureCache.DisposeDelegateCache.Instance.FreeImage)));
                this.AllTextures.Clear();
                this._TotalCount = 0;
            }
        }

        [Serializable]
        private sealed partial class DisposeDelegateCache
        {
            /// <summary>
            /// Delegate over FreeImage, built on the first Dispose and reused afterwards.
            /// </summary>
            public static Action<GLImage> CachedFreeAction;
            public static readonly TextureCache.DisposeDelegateCache Instance = new TextureCache.DisposeDelegateCache();
        }
    }
}
