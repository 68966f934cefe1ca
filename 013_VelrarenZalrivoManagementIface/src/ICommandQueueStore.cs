/*
 * Contract for storing and reading back a command queue as raw bytes.
 */
namespace Velraren.Zalrivo.Management.Iface
{
    public interface ICommandQueueStore
    {
        void Write(byte[] queueData);
        byte[] Read();
    }
}
