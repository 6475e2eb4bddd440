// Stand-in for Emgu.CV (the OpenCV wrapper; not served here): the face recogniser is an engine,
// so this is a plain stand-in that runs no model.
using System;

namespace Emgu.CV
{
    public static class CvInvoke
    {
        /// <summary>Whether OpenCL should be used; only recorded.</summary>
        public static bool UseOpenCL { get; set; }

        /// <summary>Threads the engine may use; only recorded.</summary>
        public static int NumThreads { get; set; } = Environment.ProcessorCount;
    }
}

namespace Emgu.CV.Dnn
{
    public enum Backend
    {
        OpenCV = 3,
    }

    public enum Target
    {
        Cpu = 0,
    }
}

namespace Emgu.CV
{
    using Emgu.CV.Dnn;

    /// <summary>The SFace face recogniser: loads no model.</summary>
    public class FaceRecognizerSF : IDisposable
    {
        public FaceRecognizerSF(string model, string config, Backend backendId, Target targetId)
        {
        }

        public void Dispose()
        {
        }
    }
}
