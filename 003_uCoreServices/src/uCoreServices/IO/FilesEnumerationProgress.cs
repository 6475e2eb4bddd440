using System;

namespace uCoreServices.IO
{
    /// <summary>
    /// Counts the files an enumeration has found so far; Refresh tells ProgressCallback, with this
    /// object as the sender.
    /// </summary>
    public class FilesEnumerationProgress
    {
        private int count;

        public EventHandler ProgressCallback;

        public int Count => count;

        public void Add(int found)
        {
            System.Threading.Interlocked.Add(ref count, found);
        }

        public void Refresh()
        {
            ProgressCallback?.Invoke(this, EventArgs.Empty);
        }
    }
}
