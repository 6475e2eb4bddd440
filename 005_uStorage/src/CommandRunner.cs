using System;
using System.Runtime.ExceptionServices;
using uCoreServices;
using uCoreServices.Logger;
using uStorage.Command;

namespace uStorage;

/// <summary>
/// Runs a command on the calling thread under the right lock - the single
/// model of command execution. Commands already execute on caller's thread
/// (a worker thread on background jobs), so no further worker thread is involved.
/// </summary>
internal sealed class CommandRunner
{
    private readonly DB _db;
    private readonly Action _save;
    public readonly DbLog Log = new();

    public CommandRunner(DB db, Action save)
    {
        _db = db;
        _save = save;
    }

    /// <summary> The command runs under a database write lock; then the log and the save
    /// is handled. The command's own failure never escapes its caller unless
    /// <paramref name="rethrow"/> is set — the test client wants to see the failures.
    /// With <paramref name="wantReturnValue"/> the caller reads the command's ReturnValue, which its
    /// Exec fills: Run returns only once the command has completed.
    /// </summary>
    public void Run(BaseCommand cmd, Instance library, InstanceExecutor executor, bool rethrow = false, bool wantReturnValue = false)
    {
        cmd.Library = library;
        cmd.Executor = executor;
        // Failure is held back until the lock is released and the command is logged, so a throwing
        // command still counts as a revision and can still trigger a save.
        Exception failure;
        using (new DBSessionWrite(_db))
        {
            failure = Execute(cmd);
        }

        // Runs outside the write lock: the save it may start takes the write lock itself inside
        // the snapshot step.
        CompleteCommand(cmd);
        Report(cmd, failure, rethrow);
    }

    /// <summary> Read-only command: it runs under the database read lock, so it shares
    /// it with the other readers instead of queueing like a writer (v5141).
    /// </summary>
    public void RunShared(BaseCommand cmd, Instance library, InstanceExecutor executor)
    {
        cmd.Library = library;
        cmd.Executor = executor;
        Exception failure;
        using (new DBSessionRead(_db))
        {
            failure = Execute(cmd);
        }

        CompleteCommand(cmd);
        Report(cmd, failure, false);
    }

    private static Exception Execute(BaseCommand cmd)
    {
        try
        {
            cmd.Exec();
            return null;
        }
        catch (Exception ex)
        {
            return ex;
        }
        finally
        {
            // Set even when Exec throws, otherwise the WaitOne in CompleteCommand would block
            // forever.
            cmd.Completed.Set();
        }
    }

    private static void Report(BaseCommand cmd, Exception failure, bool rethrow)
    {
        if (failure == null)
        {
            return;
        }

        Logger.Append($"{cmd.GetType().Name} failed:\n{failure}");
        if (rethrow)
        {
            // Rethrows with the original stack trace instead of a new one rooted here.
            ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    private void CompleteCommand(BaseCommand cmd)
    {
        // The directory check runs about ten times per Counter commands; with Counter 600 that is
        // every 60th revision, and Max keeps the modulus at least 1 when Counter is below 10.
        if (Log.AddCommand(cmd) % Math.Max(1, Log.Counter / 10) == 0)
        {
            _db.CheckDatabaseDirectory();
        }

        cmd.Completed.WaitOne();

        if (!_db.IsProtectedMode && Log.IsNeedSaveLog())
        {
            // A save from inside an outer DB session is skipped; a later command outside any
            // session will see the same pending revisions and save them.
            if (DBSessionState.Held == 0)
            {
                lock (Log)
                {
                    // Checked again under the lock because another thread may have saved while
                    // this one waited.
                    if (!_db.IsProtectedMode && Log.IsNeedSaveLog())
                    {
                        try
                        {
                            // A failed save is only logged here, so a command never fails because
                            // of the save that followed it.
                            _save();
                        }
                        catch (Exception ex)
                        {
                            Logger.Append(ex.ToString());
                        }
                    }
                }
            }
        }
    }
}
