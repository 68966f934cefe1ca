/*
 * Contract for a channel that subscribes to and unsubscribes from string topics.
 */
namespace Velraren.Zalrivo.Service.Core
{
    public interface IZalrivoSubscribeChannel
    {
        void Subscribe(string topic);
        void Unsubscribe(string topic);
    }
}
