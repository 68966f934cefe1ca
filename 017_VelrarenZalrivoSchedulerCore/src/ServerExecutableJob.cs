using System;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Scheduler.Core
{
	/// <summary>
	/// Server side job, secured by locking so that it is not run concurrently.
	/// </summary>
	public class ServerExecutableJob : IExecutableJob
	{
		private readonly Job _job;
		private readonly IScheduler _scheduler;

		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Construct job.
		/// </summary>
		/// <param name="job">Representation of job in database</param>
		/// <param name="scheduler">Scheduler context</param>
		public ServerExecutableJob(Job job, IScheduler scheduler)
		{
			if (job == null) throw new ArgumentNullException("job", "You must supply a valid job.");
			if (scheduler == null) throw new ArgumentNullException("scheduler", "You must supply a valid scheduler to a job.");

			_job = job;
			_scheduler = scheduler;
		}

		/// <summary>
		/// Main execution procedure.
		/// </summary>
		public void Execute()
		{
			// Locking on the shared Job instance serializes Execute calls only for executors
			// holding that same object; two executors built from separate Job instances of one job
			// do not block each other.
			lock (_job)
			{
				if (_job.TaskType.ServerSide)
				{
					LaunchTaskRuntime();
				}
			}
		}

		/// <summary>
		/// Job could be executed.
		/// </summary>
		public bool CanExecute()
		{
			return _job.ActiveSchedulerItem() != null;
		}

		private void LaunchTaskRuntime()
		{
			// Progress 1 marks the start and 100 marks the end, both reported with an empty Guid;
			// an exception from task.Execute skips the final 100 and leaves HandleProgress
			// subscribed.
			_scheduler.NotifyTaskProgress(Guid.Empty, _job.JobId, 1);
			_log.DebugFormat("Creating job runtime for {0}", _job.Name);
			var task = this._scheduler.CreateJobRuntime(_job);
			task.Progressed += HandleProgress;
			var serverContext = this._scheduler.Context;
			_log.DebugFormat("Starting execution of job {0}", _job.Name);
			task.Execute(_job, serverContext);
			_log.DebugFormat("Finished execution of job {0}", _job.Name);
			// Detach so later events from this runtime are not reported against the finished job.
			task.Progressed -= HandleProgress;
			_scheduler.NotifyTaskProgress(Guid.Empty, _job.JobId, 100);
		}

		private void HandleProgress(object sender, ProgressEventArgs eventArgs)
		{
			// The fractional part of the progress value is truncated by the cast.
			_scheduler.NotifyTaskProgress(Guid.Empty, _job.JobId, (long)eventArgs.Progress);
		}
	}
}
