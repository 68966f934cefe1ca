using System;
using System.Net;
using System.Net.Sockets;

namespace Velraren.Messaging
{
  /// <summary>
  /// Local wrapper for the native socket implementation allowing for general network communication.
  /// </summary>
  public interface ISocket : IDisposable
  {
    /// <summary>
    /// Event dispatched when Receive activity occure on the instance.
    /// </summary>
    event SocketActivity Activity;

    /// <summary>
    /// Gets the end point of the remote side.
    /// </summary>
    /// <value>The end point of the remote side.</value>
    EndPoint RemoteEndPoint
    {
      get;
    }

    /// <summary>
    /// Returns the count of bytes available to read, useful for sizing the buffer before Receive.
    /// </summary>
    int Available
    {
      get;
    }

    /// <summary>
    /// Returns the native object of the implementing socket class.
    /// </summary>
    /// <returns>Native socket instance usually <see cref="Socket" /> instance</returns>
    object Native
    {
      // Typed as object, so callers must cast it to the native socket type to use it.
      get;
    }

    /// <summary>
    /// Reflects the connection state, which may not change until a send or receive is attempted.
    /// </summary>
    bool Connected
    {
      get;
    }

    /// <summary>
    /// Gets the flag if the socket has been bound.
    /// </summary>
    /// <value><c>true</c> if this socket is bound; otherwise, <c>false</c>.</value>
    bool IsBound
    {
      get;
    }

    /// <summary>
    /// Synchronously receives the specified messagee.
    /// </summary>
    /// <param name="buffer">The buffer to save the message to.</param>
    int Receive(byte[] buffer);

    /// <summary>
    /// Closes this instance.
    /// </summary>
    void Close();

    /// <summary>
    /// Synchronously sends the message on the instance.
    /// </summary>
    /// <param name="buffer">The buffer to send.</param>
    /// <returns>Total sent bytes</returns>
    int Send(byte[] buffer);

    /// <summary>
    /// Takes the standard SocketShutdown value, so either direction or both can be shut down before
    /// Close.
    /// </summary>
    void Shutdown(SocketShutdown shutdown);

    /// <summary>
    /// Acceps new connection and obtains new instance.
    /// </summary>
    /// <returns>Accepted new server channel.</returns>
    ISocket Accept();
  }
}
