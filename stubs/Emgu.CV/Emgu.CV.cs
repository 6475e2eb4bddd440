// Stand-in for Emgu.CV (the OpenCV wrapper; not served here): the face recogniser is an engine,
// so this is a plain stand-in that holds its settings and runs no model.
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
        Default = 0,
        Halide = 1,
        InferenceEngine = 2,
        OpenCV = 3,
        Vkcom = 4,
        Cuda = 5,
    }

    public enum Target
    {
        Cpu = 0,
        OpenCL = 1,
        OpenCLFp16 = 2,
        Myriad = 3,
        Vulkan = 4,
        Fpga = 5,
        Cuda = 6,
        CudaFp16 = 7,
    }
}

namespace Emgu.CV
{
    using Emgu.CV.Dnn;

    /// <summary>The SFace face recogniser: keeps the model path it was given.</summary>
    public class FaceRecognizerSF : IDisposable
    {
        public FaceRecognizerSF(string model, string config, Backend backendId, Target targetId)
        {
            Model = model;
            Config = config;
            BackendId = backendId;
            TargetId = targetId;
        }

        public string Model { get; }
        public string Config { get; }
        public Backend BackendId { get; }
        public Target TargetId { get; }

        public void Dispose()
        {
        }
    }
}
