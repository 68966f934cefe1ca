using System.Threading;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Creates Thread objects from parameterless or parameterized start delegates.
    /// </summary>
    public interface IThreadFactory
    {
        Thread Create(ThreadStart start);
        Thread Create(ParameterizedThreadStart start);
    }
}
