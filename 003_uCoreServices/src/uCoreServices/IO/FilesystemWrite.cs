using System.Threading;

namespace uCoreServices.IO
{
    /// <summary>
    /// Holds the program's file system write lock for a block of disk changes (moving photos or
    /// folders), so two such blocks never run at once. Released by Dispose.
    /// </summary>
    public sealed class FilesystemWrite : System.IDisposable
    {
        private static readonly object writeLock = new object();

        private bool held;

        /// <summary>The work holding the lock (for the log).</summary>
        public string Name { get; }

        public FilesystemWrite(string name)
        {
            Name = name;
            Monitor.Enter(writeLock, ref held);
        }

        public void Dispose()
        {
            if (held)
            {
                held = false;
                Monitor.Exit(writeLock);
            }
        }
    }
}
