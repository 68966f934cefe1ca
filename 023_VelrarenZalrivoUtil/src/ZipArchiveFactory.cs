/*
 * Produces an unopened ZipArchive for the given path; the file is only touched on first use.
 */
namespace Velraren.Zalrivo.Util
{
    public class ZipArchiveFactory : IArchiveFactory
    {
        public IArchive CreateArchive(string path)
        {
            return new ZipArchive(path);
        }
    }
}
