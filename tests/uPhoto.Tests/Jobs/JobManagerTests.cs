/*
 * Tests JobManager's scheduling by job level: exclusive jobs run one after another, a stop or
 * abandon ends a running job as canceled, and a pausable background job parks while an exclusive
 * job runs. GateJob logs its start and end and can be held open by resetting its Release gate;
 * PausableJob counts the rounds of a loop with a checkpoint. Jobs run on their own threads, so
 * tests wait on events or poll with WaitUntil instead of relying on timing. A second class checks
 * that Messages delivers a message only to observers of its type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.BusinessLogic;
using uCoreServices.Jobs;
using Xunit;

namespace uPhoto.Tests.Jobs
{
	public class JobManagerTests
	{
		private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

		/// <summary>
		/// A job that notes when it starts and ends and, when asked, waits for the test to let it
		/// finish.
		/// </summary>
		private sealed class GateJob : Job
		{
			private readonly string name;
			private readonly ConcurrentQueue<string> log;
			private readonly JobLevel level;
			public readonly ManualResetEventSlim Started = new(false);
			/// <summary>
			/// Release starts set, so a job finishes at once unless the test resets it before
			/// starting.
			/// </summary>
			public readonly ManualResetEventSlim Release = new(true);

			public GateJob(string name, ConcurrentQueue<string> log, JobLevel level = JobLevel.Exclusive)
			{
				this.name = name;
				this.log = log;
				this.level = level;
			}

			public override string ClassName() => name;
			public override JobLevel Level => level;

			protected override void Execute()
			{
				log.Enqueue(name + " start");
				Started.Set();
				// A stop request ends the wait as the job's own loops do.
				while (!Release.Wait(20))
					if (ShouldStop())
						break;
				// The end entry is logged whether the gate opened or a stop broke the wait, so a
				// test can tell the job left Execute.
				log.Enqueue(name + " end");
			}
		}

		/// <summary>
		/// A background worker that may be paused: it parks at its checkpoint while a higher job
		/// runs.
		/// </summary>
		private sealed class PausableJob : Job
		{
			public readonly ManualResetEventSlim Started = new(false);
			/// <summary>
			/// Rounds is incremented on the job thread with Interlocked and read by the test
			/// thread.
			/// </summary>
			public int Rounds;

			public override string ClassName() => "Pausable";
			public override JobLevel Level => JobLevel.Background;
			public override bool CanPause => true;

			protected override void Execute()
			{
				BeginWorkers(1);
				Started.Set();
				while (!ShouldStop())
				{
					// The job parks here while paused, before the increment, so Rounds stops
					// growing while the exclusive job runs.
					Checkpoint();
					Interlocked.Increment(ref Rounds);
					Thread.Sleep(5);
				}
				EndWorker();
			}
		}

		/// <summary>
		/// Polls every 10 ms and fails the test through Assert once the 10 second Wait has passed.
		/// </summary>
		private static void WaitUntil(Func<bool> condition)
		{
			var deadline = DateTime.UtcNow + Wait;
			while (!condition())
			{
				Assert.True(DateTime.UtcNow < deadline, "timed out");
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void ExclusiveJobsRunOneAtATimeInStartOrderAndAnnounceTheirEnd()
		{
			var manager = new JobManager();
			var log = new ConcurrentQueue<string>();
			var first = new GateJob("first", log);
			var second = new GateJob("second", log);
			var completed = new ConcurrentQueue<Job>();
			using var subscription = Messages.Instance.Observe<OnJobIsCompleted>().Subscribe(m => completed.Enqueue(m.CompletedJob));
			// Holding first open keeps it running, so second can be seen waiting behind it.
			first.Release.Reset();

			manager.Start(first);
			Assert.True(first.Started.Wait(Wait));
			manager.Start(second);

			// The second waits for the first.
			Thread.Sleep(100);
			Assert.False(second.Started.IsSet);
			Assert.Equal(JobStatus.Waiting, second.Status);
			Assert.Equal(JobStatus.Running, first.Status);

			first.Release.Set();
			Assert.True(manager.WaitForJob(second, Wait));

			Assert.Equal(new[] { "first start", "first end", "second start", "second end" }, log.ToArray());
			Assert.Equal(JobStatus.Completed, first.Status);
			Assert.Equal(JobStatus.Completed, second.Status);
			// Finished jobs are no longer listed by the manager.
			Assert.Empty(manager.GetJobs());
			// The end messages are published from the jobs' own threads, in no fixed order.
			WaitUntil(() => completed.Contains(first) && completed.Contains(second));
		}

		[Fact]
		public void StoppedJobEndsCanceledAndLeavesTheQueue()
		{
			var manager = new JobManager();
			var job = new GateJob("stopped", new ConcurrentQueue<string>());
			job.Release.Reset();

			manager.Start(job);
			Assert.True(job.Started.Wait(Wait));
			manager.Stop(job);

			Assert.True(manager.WaitForJob(job, Wait));
			Assert.Equal(JobStatus.Canceled, job.Status);
			Assert.Equal(StopMode.Stop, job.StopMode);
		}

		[Fact]
		public void AbandonedJobIsAskedToStopAndEndsCanceled()
		{
			var manager = new JobManager();
			var log = new ConcurrentQueue<string>();
			var job = new GateJob("abandoned", log);
			job.Release.Reset();

			manager.Start(job);
			Assert.True(job.Started.Wait(Wait));
			// With null, AbandonOthers returns the jobs it asked to stop, here only the one
			// running.
			Assert.Equal(new Job[] { job }, manager.AbandonOthers(null));

			WaitUntil(() => log.Contains("abandoned end") && job.Status == JobStatus.Canceled);
		}

		[Fact]
		public void PausableBackgroundJobParksWhileAnExclusiveJobRunsAndResumesAfter()
		{
			var manager = new JobManager();
			var background = new PausableJob();
			var exclusive = new GateJob("exclusive", new ConcurrentQueue<string>());
			exclusive.Release.Reset();

			manager.Start(background);
			Assert.True(background.Started.Wait(Wait));
			WaitUntil(() => background.Rounds > 0);

			manager.Start(exclusive);
			// The exclusive job starts only once the background worker has parked.
			Assert.True(exclusive.Started.Wait(Wait));
			Assert.Equal(JobStatus.Paused, background.Status);
			// The count is taken again 100 ms later to show the loop really is parked.
			int parkedAt = background.Rounds;
			Thread.Sleep(100);
			Assert.Equal(parkedAt, background.Rounds);

			exclusive.Release.Set();
			Assert.True(manager.WaitForJob(exclusive, Wait));
			WaitUntil(() => background.Rounds > parkedAt);
			Assert.Equal(JobStatus.Running, background.Status);

			// Cancel ends the loop through ShouldStop, and the job ends Canceled.
			manager.Cancel(background);
			Assert.True(manager.WaitForJob(background, Wait));
			Assert.Equal(JobStatus.Canceled, background.Status);
		}
	}

	public class MessagesTests
	{
		private sealed record Ping(int N);

		private sealed record Pong(int N);

		[Fact]
		public void ObserversGetTheirTypeOnlyAndAThrowingObserverGoesToOnError()
		{
			var messages = new Messages();
			var pings = new List<int>();
			var errors = new List<Exception>();
			// OnError is static and shared by every Messages instance, so the previous handler is
			// restored in finally.
			var previous = Messages.OnError;
			Messages.OnError = errors.Add;
			try
			{
				using var a = messages.Observe<Ping>().Subscribe(p => pings.Add(p.N));
				// No Pong observer exists yet, and the Ping observer ignores this message.
				messages.Publish(new Pong(1));
				messages.Publish(new Ping(2));
				Assert.Equal(new[] { 2 }, pings);

				using var b = messages.Observe<Pong>().Subscribe(_ => throw new InvalidOperationException("observer failed"));
				messages.Publish(new Pong(3));
				Assert.Single(errors);
				Assert.Equal("observer failed", errors[0].Message);
			}
			finally
			{
				Messages.OnError = previous;
			}
		}
	}
}
