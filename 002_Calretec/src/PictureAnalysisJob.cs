/*
 * Mutable record of one picture's analysis, holding a job id, a thumbnail, the source file, a
 * progress value and a processed flag. Face detections go into a ConcurrentBag, so several threads
 * can add to it, while scene results go into a plain List.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using uStorage.Data;

internal sealed class PictureAnalysisJob
{
    internal Guid JobId;

    internal BitmapSource Thumbnail;

    internal ConcurrentBag<FaceRecord> Detections = new ConcurrentBag<FaceRecord>();

    internal List<SceneResult> Scenes = new List<SceneResult>();

    internal PictureFile Picture;

    internal int Progress;

    internal bool IsProcessed;

    public PictureAnalysisJob()
    {
    }
}
