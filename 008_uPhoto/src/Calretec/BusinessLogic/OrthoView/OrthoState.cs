using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using GraphicProcessor;
using GraphicProcessor.Commands;
using uCoreServices.FAL;
using uCoreServices.Interfaces;
using uPhoto;
using uPhoto.Controls;
using Calretec.WinUI;
using Size = System.Drawing.Size;

namespace Calretec.BusinessLogic.OrthoView
{
    /// <summary>
    /// What the photo viewer is doing with the pointer: moving over the picture, or naming a face
    /// in the dropdown under its tag.
    /// </summary>
    public enum OrthoViewMode
    {
        Viewport,
        FaceRenaming
    }

    /// <summary>
    /// One photo on its way through the viewer: the file decoded whole, cut into square tiles of
    /// OrthoQuadSize pixels (ColumnCount by RowCount, the last column and row padded with
    /// transparent pixels), and the tiles' pixels handed to the pooled OrthoTile textures.
    /// Decoding runs on the caller's thread (the viewer's worker task); the textures are made on
    /// the thread that draws. Until a frame is Ready the viewer draws its Thumbnail.
    /// </summary>
    public sealed class OrthoState : IDisposable
    {
        public IPictureFile PictureFile;

        public ThumbInfo Thumbnail;

        public OrthoScaleMode OrthoScaleMode;

        public OrthoPhase OrthoPhase;

        public FileError FileErrorKind;

        /// <summary>Pixel size of the decoded image; empty until the decode is done.</summary>
        public Size BitmapSize;

        public int ColumnCount;

        public int RowCount;

        /// <summary>The tiles by column and row.</summary>
        public OrthoTile[,] moImageArray;

        private volatile bool disposed;

        /// <summary>
        /// Decodes the picture file whole and fills the tiles' pixel buffers. With makeTextures the
        /// textures are made at once as well; otherwise the frame is left Decoded and the view
        /// makes them when it next draws (on its UI thread). A missing file sets FileIsAbsent and one that
        /// can't be read FileIsCorrupted; the phase is then Error.
        /// </summary>
        public void Ortho_DecodeAndTexture(OrthoState state, ImageView view, bool makeTextures)
        {
            state.OrthoPhase = OrthoPhase.Decoding;
            var cmd = new GraphicCmd_PyramidDecode
            {
                Input = new GraphicCmd_PyramidDecode.InputParams
                {
                    FilePath = new FileInfoExt(state.PictureFile.GetFullFileName()),
                    Quality = QualityLevel.FullDecode,
                    TargetFormat = PixelFormats.Pbgra32
                }
            };
            CommandBase.RunCommand(cmd);
            if (cmd.Result != ResultCode.Succesfull || cmd.Output?.Bitmap == null)
            {
                state.FileErrorKind = cmd.Result == ResultCode.FileNotFound ? FileError.FileIsAbsent : FileError.FileIsCorrupted;
                state.OrthoPhase = OrthoPhase.Error;
                return;
            }

            var bitmap = cmd.Output.Bitmap;
            lock (OrthoTile.Tiles)
            {
                if (state.disposed)
                {
                    return;
                }
                state.SetBitmapSize(new Size(bitmap.PixelWidth, bitmap.PixelHeight));
                OrthoTile.PrepareTextures(state.ColumnCount * state.RowCount);
                state.moImageArray = new OrthoTile[state.ColumnCount, state.RowCount];
                for (int col = 0; col < state.ColumnCount; col++)
                {
                    for (int row = 0; row < state.RowCount; row++)
                    {
                        // Tiles are taken from the pool by position: only the frame on screen uses them.
                        var tile = OrthoTile.Tiles[row * state.ColumnCount + col];
                        var source = state.GetTileSource(col, row);
                        tile.Clear();
                        bitmap.CopyPixels(new Int32Rect(source.X, source.Y, source.Width, source.Height), tile.Pointer, tile.Length, BasicConstant.OrthoQuadSize * 4);
                        state.moImageArray[col, row] = tile;
                    }
                }
                state.OrthoScaleMode = OrthoScaleMode.Normal;
                state.OrthoPhase = OrthoPhase.Decoded;
            }

            if (makeTextures)
            {
                Ortho_MakeTextures(state, view);
            }
        }

        /// <summary>
        /// Copies each decoded tile's pixels into its texture; the frame is then Ready to draw.
        /// </summary>
        public void Ortho_MakeTextures(OrthoState state, ImageView view)
        {
            lock (OrthoTile.Tiles)
            {
                if (state.disposed || state.OrthoPhase != OrthoPhase.Decoded)
                {
                    return;
                }
                state.OrthoPhase = OrthoPhase.Texturing;
                foreach (var tile in state.moImageArray)
                {
                    var bytes = new byte[tile.Length];
                    Marshal.Copy(tile.Pointer, bytes, 0, tile.Length);
                    tile.Image.Bitmap.SetPixelBytes(bytes);
                }
                state.OrthoPhase = OrthoPhase.Ready;
            }
        }

        /// <summary>
        /// Sets the image size and the tile grid that covers it: a 1200x700 image with 512-pixel
        /// tiles takes 3 columns and 2 rows.
        /// </summary>
        public void SetBitmapSize(Size size)
        {
            BitmapSize = size;
            ColumnCount = (size.Width + BasicConstant.OrthoQuadSize - 1) / BasicConstant.OrthoQuadSize;
            RowCount = (size.Height + BasicConstant.OrthoQuadSize - 1) / BasicConstant.OrthoQuadSize;
        }

        /// <summary>
        /// The part of the image tile (col, row) holds; tiles of the last column and row hold only
        /// what is left of the image.
        /// </summary>
        public Rectangle GetTileSource(int col, int row)
        {
            var quad = BasicConstant.OrthoQuadSize;
            var x = col * quad;
            var y = row * quad;
            return new Rectangle(x, y, Math.Min(quad, BitmapSize.Width - x), Math.Min(quad, BitmapSize.Height - y));
        }

        /// <summary>
        /// The frame gives its tiles back to the pool (a later frame overwrites them); a decode
        /// still running for it stops before it fills them.
        /// </summary>
        public void Dispose()
        {
            lock (OrthoTile.Tiles)
            {
                disposed = true;
                moImageArray = null;
            }
        }
    }
}
