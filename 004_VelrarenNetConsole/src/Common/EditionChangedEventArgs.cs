/*
 * Event data carrying one edition string, set at construction and read-only afterwards.
 */
using System;

namespace Velraren.Net.Console.Common
{

	public class EditionChangedEventArgs : EventArgs
	{
		public string Edition { get; private set; }

		public EditionChangedEventArgs(string edition)
		{
			Edition = edition;
		}
	}
}
