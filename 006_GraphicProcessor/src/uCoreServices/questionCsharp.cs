/*
 * Provides per-path mutual exclusion and runs commands either on the caller's thread or on a
 * thread-pool task. FileLock keeps one single-slot semaphore per lower-cased path in a shared
 * dictionary, and Wait hands back a disposable that frees it. Both run paths call Execute, store
 * any exception on the command, signal IsCompleted, invoke Callback and then log.
 */
using System;
using System.Threading;
using uCoreServices;
using GraphicProcessor.Commands;

namespace uCoreServices;

public static class FileLock
{
    readonly static System.Collections.Concurrent.ConcurrentDictionary<string, SemaphoreSlim> semaphores = new System.Collections.Concurrent.ConcurrentDictionary<string, SemaphoreSlim>();
    
    public static IDisposable Wait(string filePath)
    {
        // Keys are case-insensitive, so "C:\A.txt" and "c:\a.txt" share one semaphore.
        var file = filePath.ToLowerInvariant();
        var sem = semaphores.GetOrAdd(file, _ => new SemaphoreSlim(1, 1));
        sem.Wait();
        // The caller must dispose the result once; a second dispose throws SemaphoreFullException.
        return new Releaser(sem);
    }
    
    private sealed class Releaser : IDisposable
    {
        private readonly SemaphoreSlim _semaphore;
        public Releaser(SemaphoreSlim s) 
        {
            _semaphore = s;
        }
        public void Dispose() 
        {
            _semaphore.Release();
        }
    }    
}



public class GraficCmdManager
{
    public GraficCmdManager() { }
    static int UIThread;
    public static int UIThreadId { get => UIThread; set => UIThread = value; }        
    public static void PutCMD(CommandBase cmd )
    {
        Exec(cmd );
    }
    public static void PutCMDAsync(CommandBase cmd)
    {
        execAsync(cmd);
    }

    static object execAsync(CommandBase c)
    {
        // The task is not awaited, and PutCMDAsync discards it, so callers learn of completion
        // through IsCompleted or Callback.
        var ret = System.Threading.Tasks.Task.Run(() =>
        {
            try
            {
                c.Execute();
            }
            catch (Exception e)
            {
                c.Exception = e;
            }
            finally
            {
                // Completion is signalled before Callback runs, so a waiter can resume while the
                // callback is still executing.
                c.IsCompleted.Set();
                c.Callback?.Invoke(c);
                if (c.Exception is Exception e)
                {
                    Logger.Logger.Append(e.ToString());
                }
            }
        });
        return ret;
    }

    /// <summary>
    /// Runs on the caller's thread, and exceptions never propagate to PutCMD.
    /// </summary>
    static void Exec(CommandBase cmd)
    {
       
        {
            try
            {
                cmd.Execute();
            }
            catch (Exception e)

            {
                cmd.Exception = e;
            }
            finally
            {

                cmd.IsCompleted.Set();
                cmd?.Callback?.Invoke(cmd);

                if (cmd.Exception is Exception e)
                {
                    Logger.Logger.Append(e.ToString());
                }

            }
            
        }
    }
}
