/*
 * Creates an IArchive for a given path string.
 */
namespace Velraren.Zalrivo.Util
{
    public interface IArchiveFactory
    {
        IArchive CreateArchive(string path);
    }
}
