using System;
using System.Threading;
using uStorage.Command;

namespace uStorage;

public class DbLog
{
    // Revision of the last command

    private long _revision;

    // Revision held by the last saved snapshot
    private long _savedRevision;

    public volatile int Counter = 600; // auto save when number of commands is great as the counter

    internal long AddCommand(BaseCommand cmd)
    {
        // The returned value is this command's revision, used for the periodic directory check.
        return Interlocked.Increment(ref _revision);
    }

    /// <summary>
    /// Revision of the last finished command. The snapshot is taken about "now",
    /// so it holds DB corresponding to this revision.
    /// </summary>
    internal long Revision => Interlocked.Read(ref _revision);

    public bool IsNeedSaveLog()
    {
        // Save when more than Counter commands are unsaved, e.g. revision 1201 and saved 600 gives
        // 601 > 600, and the retry pause has passed.
        if (Revision - Interlocked.Read(ref _savedRevision) <= Counter
            || DateTime.UtcNow.Ticks < Interlocked.Read(ref _retryAfterTicks))
        {
            return false;
        }

        return true;
    }

    // Pause after a failed save, so the failure does not repeat immediately in a tight loop.
    private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(30);
    private long _retryAfterTicks;

    internal void Saved(long revision)
    {
        // Revision is growing and saving moves it one way, by whole commands.
        // If a command overtook the snapshot while writing, that one is not in it —
        // the counter that is now smaller than the real count includes it in the next save.
        Interlocked.Exchange(ref _savedRevision, revision);
        // A success ends any retry pause at once.
        Interlocked.Exchange(ref _retryAfterTicks, 0);
    }

    internal void Failed()
    {
        Interlocked.Exchange(ref _retryAfterTicks, (DateTime.UtcNow + RetryDelay).Ticks);
    }

}
