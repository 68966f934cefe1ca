using System;

namespace Velraren.Messaging
{
  /// <summary>
  /// Message queue generic methods
  /// </summary>
  public interface IMessageQueueBase
  {
    /// <summary>
    /// Insert new message to the queue. The message has to be committed by another thread
    /// in order to ensure persistence of each message.
    /// </summary>
    /// <param name="message">Queued message structure</param>
    /// <param name="delivered">Delivered flag (it should be set only if the MessageBase.AutoConfirmation property is true)</param>
    void Insert(Message message, bool delivered);

    /// <summary>
    /// Update message in the queue. 
    /// We just need to update the RemotendDate and ClientAttempts columns but we pass the whole 
    /// message structure in order to avoid reading it from the database and then write it back.
    /// </summary>
    void Update(Message message, bool delivered);

    /// <summary>
    /// Update the queue with the confirmation received for the message
    /// </summary>
    void Confirmed(Message confirmationMessage);

    /// <summary>
    /// Read-only identifier for the node that owns this queue.
    /// </summary>
    Guid NodeId { get; }
  }
}
