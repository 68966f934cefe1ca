/*
 * Base for task descriptions whose id, family, name, description, publisher and stoppable flag are
 * read from the TaskDescriptionAttribute on the concrete subclass. Subclasses supply Execute. The
 * class also forwards progress reports through Progressed, dropping any value that is not higher
 * than the last one raised.
 */
using System;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Scheduler.Iface
{
	public abstract class TaskDescriptionBase : ITaskDescription
	{
		private int _lastReportedProgress = -1;
		private readonly TaskDescriptionAttribute _attribute;
		
		protected TaskDescriptionBase()
		{
			// Inherited attributes are included. First() throws InvalidOperationException if the
			// type has no TaskDescriptionAttribute.
			_attribute = GetType().GetCustomAttributes(typeof(TaskDescriptionAttribute), true).First() as TaskDescriptionAttribute;
		}

		public Guid Id
		{
			get { return _attribute.Id; }
		}

		public string Family
		{
			get { return _attribute.FamilyName; }
		}

		public string Name
		{
			get { return _attribute.Name; }
		}

		public string Description
		{
			get { return _attribute.Description; }
		}

		public string Publisher
		{
			get { return _attribute.Publisher; }
		}
		
		public bool Stoppable
		{
			get { return _attribute.Stoppable; }
		}

		public abstract void Execute(Job job, IPluginContext context);

		/// <summary>
		/// The base method only rejects non-stoppable tasks. For stoppable tasks it does nothing,
		/// so overrides must perform the actual stop.
		/// </summary>
		public virtual void TryStop(Job job, IPluginContext context)
		{
			if (!Stoppable)
				throw new InvalidOperationException("This task doesn't support stopping");
		}
  		
		public event EventHandler<ProgressEventArgs> Progressed;

		public virtual void OnProgress(Guid jobId, int progress)
		{
			// do not allow progress regression
			if (progress <= _lastReportedProgress)
				return;
			
			var handler = Progressed;
			if (handler != null)
				handler(this, new ProgressEventArgs(jobId, progress));

			// The last value is kept for the whole instance, not per jobId. For example, after 40
			// is raised, a report of 30 or 40 is dropped and 41 is raised.
			_lastReportedProgress = progress;
		}
	}
}
