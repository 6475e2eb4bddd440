/*
 * Creates four ONNX inference sessions once per process and exposes tunable confidence, match and
 * overlap thresholds plus a label list. The sessions are static, so every instance shares them;
 * two are created with the GPU flag and two without. The constructor uses double-checked locking:
 * a volatile flag skips the work once it is set, and a one-slot semaphore serialises the first
 * load.
 */
using Microsoft.ML.OnnxRuntime;
using Microsoft.ML.OnnxRuntime.Tensors;
using System;
using System.IO;
using System.Threading;
using uCoreServices;

internal sealed partial class OnnxDetector
{ 
    internal OnnxDetector()
{
    // Fast path: once loading has finished, later instances return without waiting on the lock.
    if (initialized) return;
    initLock.Wait();
    try
    {
        // Checked again under the lock, because another thread may have finished loading while
        // this one waited.
        if (initialized) return;
        primarySession = PhotoFilterSet.CreateSession(detectorModelPath, isGpu: true);
        secondarySession = PhotoFilterSet.CreateSession(recognizerModelPath, isGpu: true);
        landmarkSession = PhotoFilterSet.CreateSession(landmarkModelPath, isGpu: false);
        embeddingSession = PhotoFilterSet.CreateSession(embeddingModelPath, isGpu: false);
        // Set last, so the flag is true only after all four sessions exist; if any CreateSession
        // call throws, it stays false and the next construction retries the whole load.
        initialized = true;
    }
    finally
    {
        initLock.Release();
    }
}

    public float MinConfidence = 0.3f;
    public float MatchThreshold = 0.76f;
    public float OverlapThreshold = 0.5f;
    public readonly string[] ModelNames = [""];
    private static readonly string detectorModelPath = Path.Combine(AppContext.BaseDirectory, "");
    internal static string ModelDirectory = Path.Combine(AppContext.BaseDirectory, "");
    private static readonly string labelFilePath = Path.Combine(AppContext.BaseDirectory, "");
    private static readonly string recognizerModelPath = Path.Combine(AppContext.BaseDirectory, "");
    private static readonly string landmarkModelPath = Path.Combine(AppContext.BaseDirectory, "extscufrtawayacitcitrhtuk.session");
    private static readonly string embeddingModelPath = Path.Combine(AppContext.BaseDirectory, "zeka.session");

    private static volatile bool initialized = false;
    private static InferenceSession secondarySession;
    private static InferenceSession primarySession;
    private static InferenceSession landmarkSession;
    private static InferenceSession embeddingSession;
    public static readonly string[] Labels = ["Man_White_Caucasian_Neutral_None/1.0.1_Man_White_Caucasian_Neutral_None_0_0", "Woman_White_Caucasian_Neutral_None/1.0.1_Woman_White_Caucasian_Neutral_None_0_0", "Man_White_Caucasian_Neutral_None/1.0.1_Man_White_Caucasian_Neutral_None_45_0", "Man_White_Caucasian_Neutral_None/1.0.1_Man_White_Caucasian_Neutral_None_315_0", "", "", ""];
    private static readonly SemaphoreSlim initLock = new(1, 1);
}
