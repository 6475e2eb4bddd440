/*
 * Base class for a job that JobManager runs on its own background thread. The manager sets the
 * manager reference, start time and IsAlive before the thread starts. The job then reports
 * progress through its setters and polls ShouldStop. It finishes by setting IsAlive to false,
 * which lets the manager remove it.
 */
using System.Collections.Generic;
using uCoreServices.Delegates;

namespace uCoreServices.Jobs
{
	public abstract class Job : IJobStatus
	{
		int jobSize;
		public int JobSize
		{
			get
			{
				return jobSize;
			}
			set
			{
				jobSize = value;
				// This setter and the JobProgress setter call the manager. They may only be used
				// after JobManager.Start has assigned it, and SetJobSizeNoEvent sets the size
				// without that call.
				this.manager.UpdateJobStatus( this );
			}
		}

		protected void SetJobSizeNoEvent( int size )
		{
			this.jobSize = size;
		}

		int jobProgress;
		public int JobProgress
		{
			get
			{
				return jobProgress;
			}
			set
			{
				jobProgress = value;
				this.manager.UpdateJobStatus( this );
			}
		}

		object state;
		public object State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}

		internal bool stopped;

		/// <summary>
		/// Set by the manager's Stop or StopJobs. Start must poll it, because the thread is never
		/// interrupted.
		/// </summary>
		protected bool ShouldStop()
		{
			return stopped;
		}

		protected string msName;
		public string Name
		{
			get
			{
				return msName;
			}
		}

		public bool Visible = true;

		bool is_alive;
		public bool IsAlive
		{
			get
			{
				return is_alive;
			}
			set
			{
				is_alive = value;
			}
		}

		public abstract void Start();


		protected JobManager Manager
		{
			get
			{
				return manager;
			}
		}


		internal JobManager manager;

		protected bool mbIsRunning;

		public bool IsRunning
		{
			get
			{
				return this.mbIsRunning;
			}
		}

		protected void UpdateJobProgress()
		{
			manager.UpdateJobStatus( this );
		}

		internal long time;
		/// <summary>
		/// Holds the start time in ticks, so an earlier start gives a lower rank. CanStart and
		/// JobComparer use it to order jobs.
		/// </summary>
		public long Rank
		{
			get
			{
				return time;
			}
		}

		protected bool CanStart()
		{
			return manager.CanStart( this );
		}

		public class JobComparer : Comparer<IJobStatus>
		{
			public override int Compare( IJobStatus x, IJobStatus y )
			{
				if ( ( x as Job ).time < ( y as Job ).time )
					return -1;
				else if ( ( x as Job ).time == ( y as Job ).time )
					return 0;
				else
					return 1;
			}
		}
	}

}
