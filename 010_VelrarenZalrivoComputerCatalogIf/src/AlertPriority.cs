namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// Priority of an alert.
	/// </summary>
	public enum AlertPriority
	{
		/// <summary>
		/// Values rise with urgency, so priorities can be compared as numbers.
		/// </summary>
		Low = 0,
		Medium = 1,
		High = 2,
	}
}
