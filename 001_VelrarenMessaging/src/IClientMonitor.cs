namespace Velraren.Messaging
{
  /// <summary>
  /// Provides methods for the server side listening. 
  /// </summary>
  public interface IClientMonitor<TClient, TServerConnectionPoint> where TClient : class where TServerConnectionPoint : class
  {
    /// <summary>
    /// This method is called when te server stops to clean up any clients left around.
    /// The client connections are managed by the server engine!
    /// </summary>
    void Stop();

    /// <summary>
    /// Starts listening on the specified end point.
    /// </summary>
    /// <param name="address">IP address that we're listening on.</param>
    /// <param name="port">Port number that we're listening on.</param>
    /// <param name="path">Absolute path to endpoint.</param>
    /// <param name="contextZalrivoEngineConnectionPoint">Must be an IZalrivoEngineConnectionPoint instance.</param>
    void Initialize(string address, short port, string path, TServerConnectionPoint contextZalrivoEngineConnectionPoint);

    /// <summary>
    /// Accepts any incoming connections.  This method is expected to block
    /// until a connection becomes available.
    /// </summary>
    /// <param name="context">Must be an IZalrivoEngineConnectionPoint instance.</param>
    /// <returns>New <see cref="MessagingChannel{TClient, TServerConnectionPoint}"/> object if available, otherwise null.</returns>
    MessagingChannel<TClient, TServerConnectionPoint> Accept(object context);

    /// <summary>
    /// Closes the connection of the given channel and raises ChannelError for it. A channel
    /// this monitor does not hold is ignored, so a caller can offer it to every monitor.
    /// </summary>
    /// <param name="channel">Channel to close.</param>
    void CloseChannel(IMessagingChannel channel);

    /// <summary>
    /// Fires when an error has been occurred.
    /// </summary>
    event MonitorChannelErrorDelegate ChannelError;
  }
}
