using Velraren.Net.Console.Iface;

namespace Velraren.Net.Console.ScanPlugin.ViewModels
{
	/// <summary>
	/// Heuristics Sensitivity
	/// </summary>
	public enum HeuristicsSensitivity
	{
		/// <summary>
		/// Sensitivity is off
		/// </summary>
		[Localization("L0318")]
		Off = 0,

		/// <summary>
		/// Sensitivity is Low
		/// </summary>
		[Localization("L0319")]
		Low = 40,

		/// <summary>
		/// Sensitivity is Normal
		/// </summary>
		[Localization("L0320")]
		Normal = 80,

		/// <summary>
		/// Sensitivity is High
		/// </summary>
		[Localization("L0321")]
		High = 100
	};
}
