/*
 * Writes a header and individual objects as text to a TextWriter.
 */
using System.IO;

namespace Velraren.Zalrivo.Util
{
    public interface ICustomSerializer
    {
        void WriteHeader(TextWriter writer);
        void WriteObject(TextWriter writer, object o);
    }
}
