/*
 * Declares a deployment task whose display text, category and identifier are given by its
 * attribute. Execute checks its job and context, then reports progress for the job at 1 and then
 * at 100, logging before and after. The default-properties provider returns no properties.
 */
namespace Velraren.Zalrivo.UpdateEngine.Iface
{
	using System;
	using System.Collections.Generic;
	using Velraren.Zalrivo.Management.Iface;
	using Velraren.Zalrivo.Model;
	using Velraren.Zalrivo.Scheduler.Iface;
	using log4net;

	/// <summary>
	/// The type argument names this same class as the plugin type the descriptor refers to.
	/// </summary>
	[TaskDescriptionAttribute(
		"Unattended uninstall",
		"Uninstall velraren! from selected computers",
		"Deployment",
		"4A5FE104-1019-49CE-AE4D-032F8E83D4A5",
		"VELRAREN Software",
		typeof(UnattendedUninstallPlugin),
		"Velraren.Net.Console.MaintainancePlugin",
		"UnattendedUninstallPluginConfig",
		true,
		true,
		"",
		false)]
	public class UnattendedUninstallPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
	{
		/// <summary>
		/// The logger is keyed to the declaring type, so its output is filed under this class.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Executes the specified job.
		/// </summary>
		/// <param name="job">The job.</param>
		/// <param name="context">The context.</param>
		/// <exception cref="System.ArgumentNullException">job</exception>
		public override void Execute(Job job, IPluginContext context)
		{
			// Both arguments are checked before any progress is reported, so a null input never
			// leaves a partial progress update.
			if (job == null) throw new ArgumentNullException("job");
			if (context == null) throw new ArgumentNullException("context");

			_log.Debug("Executing unattended uninstall job.");
			// Progress is keyed by the job's id.
			this.OnProgress(job.JobId, 1);

			_log.Debug("I'm doing nothing! Implement me!");

			this.OnProgress(job.JobId, 100);

			_log.Debug("Finished execution of unattended uninstall job.");
		}

		public UnattendedUninstallPlugin()
		{
		}

		#region IDefaultTaskPropertiesProvider
		public IEnumerable<NativeProperty> GetDefaultProperties()
		{
			// A new empty list is built on each call, so a caller can change it without affecting
			// other callers.
			return new List<NativeProperty>();
		}
		#endregion
	}
}
