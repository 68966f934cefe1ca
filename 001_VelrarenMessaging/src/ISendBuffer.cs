namespace Velraren.Messaging
{
  /// <summary>
  /// This interface implements itself internally in case a server is about to 
  /// reuse an existing TCP channel. It simply enqueues the send data to the
  /// confirmation list.
  /// </summary>
  public interface ISendBuffer 
  {
    /// <summary>
    /// Enqueues the given buffer to the list.
    /// </summary>
    /// <param name="buffer"></param>
    void Enqueue(byte[] buffer);
  }
}
