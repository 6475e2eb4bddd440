using System.CodeDom.Compiler;

internal sealed class PhotoFilterSet
{
    private sealed class SearchOptions
    {
        private int count;

        private string text = string.Empty;

        private bool isEmpty;

        private bool hasText;

        private bool isValid;
    }

    /// <summary>
    /// Volatile, so every thread reads the latest written value rather than a cached one.
    /// </summary>
    public static volatile bool IsRefreshing;

    /// <summary>
    /// An inference session for the model: on the best graphics adapter, falling back to the CPU,
    /// when isGpu is set; else on the CPU.
    /// </summary>
    public static Microsoft.ML.OnnxRuntime.InferenceSession CreateSession(string modelPath, bool isGpu)
    {
        return isGpu ? SmartOnnxSession.Create(modelPath) : new Microsoft.ML.OnnxRuntime.InferenceSession(modelPath);
    }
}
