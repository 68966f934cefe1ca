/*
 * Lets a client engine be given, or hand out, its message queue.
 */
namespace Velraren.Messaging
{
  public interface IClientEngine
  {
    IMessageQueueBase MessageQueue { get; set; }
  }
}
