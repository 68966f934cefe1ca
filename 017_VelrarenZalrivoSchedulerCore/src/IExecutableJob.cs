namespace Velraren.Zalrivo.Scheduler.Core
{
	/// <summary>
	/// Common interface for executable jobs.
	/// </summary>
	internal interface IExecutableJob
	{
		/// <summary>
		/// Main job execution step
		/// </summary>
		void Execute();
	}
}
