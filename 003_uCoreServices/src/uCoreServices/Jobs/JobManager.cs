/*
 * Runs each Job on its own background thread and tracks it in a concurrent dictionary that maps
 * the job to its thread. A background maintainer thread removes finished jobs and raises
 * OnJobIsCompleted. Start, Stop and CanStart can run from any thread. Stopping is cooperative,
 * through the job's stopped flag. CanStart lets a job wait until no other job is running and it is
 * the oldest one left.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using uCoreServices.Delegates;

namespace uCoreServices.Jobs
{
	public delegate void JobDelegate( Job job );

	public class JobManager
	{
		public event JobDelegate OnJobStateIsChanged;
		public event JobDelegate OnJobIsCompleted;
		public event JobDelegate OnJobIsStarted;

		ConcurrentDictionary<Job, Thread> jobDictionary;
		Thread maintainerThread;

		public JobManager()
		{
			jobDictionary = new ConcurrentDictionary<Job, Thread>();
			maintainerThread = new Thread( new ThreadStart( MaintainJobs ) );
			maintainerThread.IsBackground = true;
			maintainerThread.Start();
		}

		#region Initialization

		public void Init( Guid JobManagerID, long MemoryCacheSize, int type )
		{
			InitInternal( JobManagerID, MemoryCacheSize, type );
		}

		void InitInternal( Guid argJobManagerID, long argMemCashPool, int type )
		{
			uStorage.AppSettings.JobManagerID = argJobManagerID;
			uStorage.AppSettings.CacheTypeID = type;
		}

		#endregion

		/// <summary>
		/// Every 100 ms it collects the jobs whose IsAlive is false, removes them and raises
		/// OnJobIsCompleted for each. The event is raised on this thread, not the caller's, and up
		/// to one interval after the job ends.
		/// </summary>
		void MaintainJobs()
		{
			List<Job> jobsToRemove = new List<Job>();
			while ( true )
			{
				jobsToRemove.Clear();
				foreach ( Job job in jobDictionary.Keys )
				{
					if ( !job.IsAlive )
					{
						jobsToRemove.Add( job );
					}
				}

				foreach ( Job job in jobsToRemove )
				{
					jobDictionary.TryRemove( job, out _ );
					if ( OnJobIsCompleted != null )
						OnJobIsCompleted( job );
				}

				Thread.Sleep( 100 );
			}
		}

		public void Start( Job job )
		{
			if ( !jobDictionary.ContainsKey( job ) )
			{
				// The manager, start time and IsAlive are set before the thread starts. The job
				// can then use its manager at once, and the maintainer will not drop it as dead
				// before it runs. Starting a job that is already in the dictionary throws.
				Thread newThread = new Thread( new ThreadStart( job.Start ) );
				newThread.IsBackground = true;
				job.IsAlive = true;
				job.manager = this;
				job.time = DateTime.Now.Ticks;
				jobDictionary.TryAdd( job, newThread );
				newThread.Start();

				if ( OnJobIsStarted != null )
					OnJobIsStarted( job );
			}
			else
			{
				throw new ArgumentException( "Такой поток уже в списке" );
			}
		}

		/// <summary>
		/// Only sets the flag. The job stays listed until it clears IsAlive itself, and an unknown
		/// job throws.
		/// </summary>
		public void Stop( Job job )
		{
			if ( jobDictionary.ContainsKey( job ) )
			{
				job.stopped = true;
			}
			else
			{
				throw new ArgumentException( "Такого потока нет в списке" );
			}
		}

		public void StopJobs()
		{
			foreach ( Job job in jobDictionary.Keys.ToList() )
			{
				job.stopped = true;
			}
		}

		internal void UpdateJobStatus( Job job )
		{
			if ( OnJobStateIsChanged != null )
				OnJobStateIsChanged( job );
		}

		public List<Job> GetJobs()
		{
			return jobDictionary.Keys.ToList();
		}

		/// <summary>
		/// Example: jobs A with rank 100 and B with rank 200, none running. CanStart(A) is true and
		/// CanStart(B) is false. Once A sets its running flag, both return false.
		/// </summary>
		public bool CanStart( Job job )
		{
			{
				if ( GetJobs().Where( q => q.IsRunning ).Count() == 0 )
					return ( job.Rank == GetJobs().Min( q => q.Rank ) );
				else
					return false;
			}
		}
	}
}
