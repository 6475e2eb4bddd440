using System;
using System.Threading;

namespace uCoreServices.Jobs
{
  /// <summary>
  /// Guarantees the process actually goes away even when jobs do not stop.
  /// </summary>
  /// <remarks>
  /// Stopping a job is cooperative. Once shutdown has begun and the timeout
  /// runs out, the process exits regardless.
  /// </remarks>
  public static class ShutdownWatchdog
  {
    private static int fArmed;

    /// <summary>How long jobs get to stop after shutdown begins.</summary>
    public static TimeSpan Timeout = TimeSpan.FromSeconds(30);

    private static readonly TimeSpan fFlush = TimeSpan.FromSeconds(5);

    /// <summary>Starts the countdown. Only the first call has any effect.</summary>
    public static void Arm()
    {
      // Exchange makes arming atomic, so concurrent callers start one watchdog thread at most.
      if(Interlocked.Exchange(ref fArmed, 1) == 1)
        return;

      var watchdog = new Thread(Watch);
      watchdog.IsBackground = true;
      watchdog.Name = "ShutdownWatchdog";
      watchdog.Start();
    }

    private static void Watch()
    {
      // The countdown starts when Arm is called, not when the jobs are stopped. A job that
      // finishes early still leaves this thread sleeping.
      Thread.Sleep(Timeout);

      // A process whose jobs all answered never gets here.
      var exitThread = new Thread(() =>
      {
        Thread.Sleep(fFlush);
        Environment.Exit(0);
      });
      exitThread.IsBackground = true;
      exitThread.Name = "ShutdownWatchdogExit";
      exitThread.Start();

      try
      {
        Logger.Logger.Append("Shutdown watchdog: the jobs did not finish within "
          + Timeout.TotalSeconds.ToString("0") + " s — exiting anyway.");
      }
      catch { /* logging must never be what keeps a hung process running */ }

      Environment.Exit(0);
    }
  }
}
