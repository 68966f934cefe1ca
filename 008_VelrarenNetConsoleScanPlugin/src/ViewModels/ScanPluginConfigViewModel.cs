using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.ScanPlugin.ViewModels
{
	/// <summary>
	/// Data context of the scan task's settings tabs; it is built for the job whose settings they
	/// show.
	/// </summary>
	public class ScanPluginConfigViewModel : ViewModelBase
	{
		private readonly Job _job;

		public ScanPluginConfigViewModel(Job job)
		{
			_job = job;
		}
	}
}
