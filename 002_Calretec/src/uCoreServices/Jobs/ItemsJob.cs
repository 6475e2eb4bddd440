/*
 * Runs a job over a list of items with a set number of worker tasks that share one concurrent
 * queue. Execute takes a snapshot of GetItems into the queue, sets JobSize to its count, then
 * calls OnStarting, ProcessQueue and OnFinishing in that order; a false OnStarting ends the job
 * before any item is processed. Each worker takes items until the queue is empty or the job should
 * stop, calls ProcessItem, logs its exceptions and reports progress for each item.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;

namespace uCoreServices.Jobs
{
    public abstract class ItemsJob<T> : Job
    {
        private List<T> items;
        private int parallelism = 1;

        protected ItemsJob()
        {
        }

        public List<T> Items
        {
            get { return items; }
            set { items = value; }
        }

        public int Parallelism
        {
            get { return parallelism; }
            set { parallelism = value; }
        }

        public override bool CanPause
        {
            get { return true; }
        }

        protected virtual void OnWorkerStarted()
        {
        }

        protected virtual void OnWorkerFinished()
        {
        }

        protected virtual bool OnStarting()
        {
            return true;
        }

        protected virtual void OnFinishing()
        {
        }

        protected virtual IEnumerable<T> GetItems()
        {
            return Items;
        }

        sealed protected override void Execute()
        {
            IEnumerable<T> itemsEnum = GetItems();
            if (itemsEnum == null)
            {
                itemsEnum = Array.Empty<T>();
            }
            ConcurrentQueue<T> queue = new ConcurrentQueue<T>(itemsEnum);
            this.JobSize = queue.Count;

            if (!OnStarting())
            {
                return;
            }

            ProcessQueue(queue);

            OnFinishing();
        }

        protected virtual void ProcessQueue(ConcurrentQueue<T> queue)
        {
            // Workers never outnumber items and are never fewer than one: Parallelism 4 with 2
            // items gives 2 workers. An empty queue still starts one worker, which exits at its
            // first failed dequeue.
            int workerCount = Math.Max(1, Math.Min(this.Parallelism, queue.Count));

            BeginWorkers(workerCount);

            // BeginWorkers receives the count before any worker starts, and each worker calls
            // EndWorker once. LongRunning asks the default scheduler for dedicated threads, and
            // WaitAll blocks until every worker has returned.
            Task.WaitAll(
                Enumerable.Range(0, workerCount)
                    .Select(_ => Task.Factory.StartNew(
                        () => ProcessQueueWorker(queue),
                        CancellationToken.None,
                        TaskCreationOptions.LongRunning,
                        TaskScheduler.Default))
                    .ToArray());
        }

        private void ProcessQueueWorker(ConcurrentQueue<T> queue)
        {
            try
            {
                OnWorkerStarted();

                while (true)
                {
                    // The pause checkpoint and the stop check run before every dequeue, so a stop
                    // request leaves the remaining items in the queue unprocessed.
                    Checkpoint();

                    if (ShouldStop())
                    {
                        break;
                    }

                    if (!queue.TryDequeue(out T item))
                    {
                        break;
                    }

                    Exception ex = null;
                    try
                    {
                        this.ProcessItem(item);
                    }
                    catch (OperationCanceledException) when (ShouldStop())
                    {
                        // ukoceni, jen skoncit smycku
                    }
                    catch (Exception e)
                    {
                        ex = e;
                        Logger.Logger.Append($"{ClassName()} Chyba při provádění úkolu {item} - {ex}");
                    }

                    // State and Advance run even when ProcessItem failed, so progress counts every
                    // item taken from the queue.
                    State = item;
                    Advance(item);
                }
            }
            finally
            {
                // The nested finally still calls EndWorker when OnWorkerFinished throws.
                try
                {
                    OnWorkerFinished();
                }
                finally
                {
                    EndWorker();
                }
            }
        }

        protected abstract void ProcessItem(T item);
    }
}
