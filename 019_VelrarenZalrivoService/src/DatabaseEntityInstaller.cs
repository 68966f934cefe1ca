/*
 * Abstract base that keeps one database handle, set by the constructor, for derived installers.
 */
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Service
{
	internal abstract class DatabaseEntityInstaller
	{
		protected readonly IZalrivoDatabase Database;

		protected DatabaseEntityInstaller(IZalrivoDatabase database)
		{
			Database = database;
		}
	}
}
