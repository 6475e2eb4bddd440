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
}
