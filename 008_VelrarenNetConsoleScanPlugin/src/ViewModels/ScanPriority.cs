using Velraren.Net.Console.Iface;

namespace Velraren.Net.Console.ScanPlugin.ViewModels
{
	/// <summary>
	/// Priority of scan performance
	/// </summary>
	public enum ScanPriority
	{
		/// <summary>
		/// Low
		/// </summary>
		[Localization("L0342")]
		Low = 0,

		/// <summary>
		/// Normal
		/// </summary>
		[Localization("L0343")]
		Normal = 1,

		/// <summary>
		/// High
		/// </summary>
		[Localization("L0344")]
		High = 2
	};
}
