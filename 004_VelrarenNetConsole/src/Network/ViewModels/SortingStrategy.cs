/*
 * Holds a display Name and a SortMember name, both set by the constructor and both still publicly
 * writable afterwards.
 */
namespace Velraren.Net.Console.Network.ViewModels
{
	public class SortingStrategy
	{
		public string SortMember { get; set; }
		public string Name { get; set; }

		public SortingStrategy(string name, string memberName)
		{
			Name = name;
			SortMember = memberName;
		}
	}
}
