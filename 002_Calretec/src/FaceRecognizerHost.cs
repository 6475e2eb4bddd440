using System;
using System.Collections.Generic;
using System.IO;
using Emgu.CV;
using Emgu.CV.Dnn;
using MemoryManager = global::uCoreServices.MemoryManager;

/// <summary>
/// Hosts one face recognition model shared across all instances. Each instance reserves its own
/// block of memory.
/// </summary>
internal sealed class FaceRecognizerHost : IDisposable
{
    private readonly nint memoryBlock;

    private static readonly object syncRoot = new object();

    private static FaceRecognizerSF recognizer;

    private readonly OnnxDetector detector;

    private static readonly Dictionary<int, string> labels = LabelFile.Read(Path.Combine(AppContext.BaseDirectory, StringDecoder.abk(-1501281028)));

    internal FaceRecognizerHost()
    {
        // OpenCL is switched on and the thread count set to the number of processors on every
        // construction. These settings are process-wide.
        CvInvoke.UseOpenCL = true;
        CvInvoke.NumThreads = Environment.ProcessorCount;
        // Reserves 268435456 bytes, which is 256 MiB, for this instance. Dispose frees the same
        // size under the same tag.
        memoryBlock = MemoryManager.MManager.Alloc(268435456, StringDecoder.abk(-1501281079));
        // The lock lets only one thread create the shared recognizer. Later hosts reuse it and
        // never load the model again.
        lock (syncRoot)
        {
            if (recognizer == null)
            {
                recognizer = new FaceRecognizerSF(Path.Combine(AppContext.BaseDirectory, StringDecoder.abk(-1501276217)), string.Empty, Backend.OpenCV, Target.Cpu);
            }
        }
        detector = new OnnxDetector();
    }

    public void Dispose()
    {
        // The size and tag must match the Alloc call in the constructor.
        MemoryManager.MManager.Free(memoryBlock, 268435456, StringDecoder.abk(-1501281079));
    }

    /// <summary>
    /// Fills job.Detections with the picture's faces and their vectors, unless the job holds them
    /// already. The vectors come from the recognizer (FaceRecognizerSF). The one this build has
    /// (stubs/Emgu.CV) runs no model and gives no face features, so no vector can be had: the
    /// picture fails like one that can't be read, and Job_Faces marks it Skipped.
    /// </summary>
    internal void CalculateEncodingsIfNeeded(PictureAnalysisJob job)
    {
        if (!job.Detections.IsEmpty)
            return;
        throw new InvalidOperationException($"No face vectors for picture {job.Picture.ObjID}: the face recognizer gives no features.");
    }

    /// <summary>
    /// The ONNX detector's second pass over the faces found. OnnxDetector holds its sessions but no
    /// detection pass, so nothing is run: the faces stay as found and the job is not marked
    /// processed, so their chips are written.
    /// </summary>
    internal void CryptoDetectionForPicturefile(PictureAnalysisJob job)
    {
    }

    internal readonly record struct BoundingBox
    {
        private readonly double x;
        private readonly double y;
        private readonly double width;
        private readonly double height;

        public BoundingBox(double x, double y, double width, double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}

/// <summary>
/// Reads the recognizer's label file: one label a line, keyed by line number from 0. A missing
/// file gives no labels.
/// </summary>
internal static class LabelFile
{
    internal static Dictionary<int, string> Read(string path)
    {
        var labels = new Dictionary<int, string>();
        if (!File.Exists(path))
            return labels;
        var lines = File.ReadAllLines(path);
        for (int i = 0; i < lines.Length; i++)
            labels[i] = lines[i];
        return labels;
    }
}
