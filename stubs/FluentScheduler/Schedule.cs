// Stand-in for FluentScheduler (job scheduling library; not served here): a Schedule that really
// runs its job on a timer, with the Every(n).Seconds()/Minutes() run specifications the program uses.
using System;
using System.Threading;

namespace FluentScheduler
{
    /// <summary>Runs a job repeatedly, once per interval, on a thread-pool thread.</summary>
    public class Schedule
    {
        private readonly Action job;
        private readonly TimeSpan interval;
        private readonly object sync = new object();
        private Timer timer;
        private int running;

        public Schedule(Action job, Action<RunSpecifier> specifier)
        {
            this.job = job ?? throw new ArgumentNullException(nameof(job));
            var spec = new RunSpecifier();
            specifier?.Invoke(spec);
            interval = spec.Interval;
        }

        /// <summary>True while the schedule is started.</summary>
        public bool Running
        {
            get { lock (sync) return timer != null; }
        }

        /// <summary>Starts the schedule: the job runs now and then once per interval. A run that
        /// is still busy when the next one is due makes that next one skip.</summary>
        public void Start()
        {
            lock (sync)
            {
                if (timer != null) return;
                // An interval of zero means "again as soon as possible": one second keeps the
                // stand-in from spinning.
                var period = interval > TimeSpan.Zero ? interval : TimeSpan.FromSeconds(1);
                timer = new Timer(_ => Tick(), null, TimeSpan.Zero, period);
            }
        }

        /// <summary>Stops the schedule; a run in progress finishes.</summary>
        public void Stop()
        {
            lock (sync)
            {
                timer?.Dispose();
                timer = null;
            }
        }

        private void Tick()
        {
            if (Interlocked.Exchange(ref running, 1) != 0) return;
            try
            {
                job();
            }
            catch
            {
                // A failing run does not stop the schedule.
            }
            finally
            {
                Volatile.Write(ref running, 0);
            }
        }
    }

    /// <summary>Collects how often a schedule runs.</summary>
    public class RunSpecifier
    {
        internal TimeSpan Interval = TimeSpan.Zero;

        public TimeUnit Every(int interval)
        {
            return new TimeUnit(this, interval);
        }
    }

    public class TimeUnit
    {
        private readonly RunSpecifier specifier;
        private readonly int count;

        internal TimeUnit(RunSpecifier specifier, int count)
        {
            this.specifier = specifier;
            this.count = count;
        }

        public void Seconds()
        {
            specifier.Interval = TimeSpan.FromSeconds(count);
        }

        public void Minutes()
        {
            specifier.Interval = TimeSpan.FromMinutes(count);
        }
    }
}
