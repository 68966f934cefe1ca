#pragma warning disable 1591
namespace Velraren.Zalrivo.Management.Iface
{
	/// <summary>
	/// describes identity of the computer in the given service, i.e. Node Name in terms of Node Administration Service
	/// </summary>
	public interface IComputerIdentity
	{
		///<summary>
		///Name of the computer as described in the velraren db (used to display).
		///</summary>
		///<remarks>
		/// in the context of the Node Administration this property describes the manner (format) which the computer is
		/// displayed in Enterprise Console or ZALRIVO EC
		///</remarks>
		string Name { get; }
	}
}
