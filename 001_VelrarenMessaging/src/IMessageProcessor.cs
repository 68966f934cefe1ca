/*
 * Hands a message to a processor, which returns an int result.
 */
namespace Velraren.Messaging
{
  public interface IMessageProcessor
  {
    int ProcessMessage(Message message);
  }
}
