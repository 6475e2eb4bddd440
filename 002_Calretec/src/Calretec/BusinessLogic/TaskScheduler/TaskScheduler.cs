/*
 * Runs one background loop that picks a database job, runs it with the performer written for its
 * type, and then waits two seconds before polling again. Each pass first resumes the job still
 * marked current and otherwise dequeues a new one. The performer is found by searching this
 * assembly's exported, non-abstract types. Start launches the loop only when none is running.
 * StopAsync cancels the loop, stops the active performer and waits up to four seconds for the loop
 * to end.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using uCoreServices.Logger;
using uStorage.Data;
using static uStorage.DB;

namespace Calretec.BusinessLogic.TaskScheduler;

public class TaskScheduler
{
    public static TaskScheduler Instance { get { return sharedScheduler; } }
    private static readonly TaskScheduler sharedScheduler = new TaskScheduler();

    private CancellationTokenSource cancellationSource;
    private Task? runningTask;

    // Executors
    private ITaskPerformerBase? performer;

    public void Start()
    {
        // A second Start while the loop is still running is ignored, so no second loop is started.
        if (runningTask != null && !runningTask.IsCompleted)
        {
            return;
        }

        cancellationSource = new CancellationTokenSource();
        // runningTask is the loop itself, set before Start returns, so StopAsync or IsRunning
        // called right after Start sees it.
        runningTask = Task.Run(() => _tasksExecutionLoop(cancellationSource.Token));
    }

    public async Task StopAsync()
    {
        if (cancellationSource != null && runningTask != null)
        {
            cancellationSource.Cancel();
            // The loop's token is not passed to the performer, so the running job is asked to end
            // separately here.
            performer?.Stop();

            try
            {
                // Wait for the task to finish with a timeout to prevent indefinite hanging.
                // If the task doesn't finish within 4 seconds, we proceed anyway.
                await Task.WhenAny(runningTask, Task.Delay(4000));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                cancellationSource.Dispose();
                cancellationSource = null!;
                performer = null;
            }
        }
    }

    public bool IsRunning()
    {
        return runningTask != null && !runningTask.IsCompleted;
    }


    private async Task _tasksExecutionLoop(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                DBTask? nextTask = null;

                // The current marker is cleared only after a performer returns, so a job left
                // marked current is run again before the queue is read.
                nextTask = DBInstance.Executor.Tasks_GetCurrent();

                if (nextTask == null)
                {
                    nextTask = DBInstance.Executor?.Tasks_Deque();
                }

                if (nextTask != null)
                {
                    DBInstance.Executor!.Tasks_SetCurrent(nextTask);

                    var taskTypes = Assembly.GetExecutingAssembly().GetExportedTypes();

                    // The handler is the performer written for this job type (a
                    // TaskPerformerBase of it). Types with no match are dropped without a log
                    // entry.
                    Type? t = taskTypes.FirstOrDefault(type => !type.IsAbstract && typeof(TaskPerformerBase<>).MakeGenericType(nextTask.GetType()).IsAssignableFrom(type));

                    if (t != null)
                    {
                        // The performer's constructor receives the job as its only argument.
                        performer = (ITaskPerformerBase)Activator.CreateInstance(t, [nextTask])!;
                        try
                        {
                            performer.Start();
                        }
                        catch (Exception ex)
                        {
                            Logger.Append($"An error occurred while executing {nextTask.GetType()}: {ex}");
                        }
                    }

                    // If creating the performer throws, the outer catch skips this clear, so the
                    // same job stays current and is retried after a one-second pause.
                    DBInstance.Executor!.Tasks_SetCurrent(null);

                    performer = null;
                }

                // Cancelling the token makes this delay throw OperationCanceledException, which
                // ends the loop.
                await Task.Delay(2000, ct);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                Logger.Append($"An error occurred while waiting for task: {ex}");
                await Task.Delay(1000, ct);
            }
        }
    }
}
