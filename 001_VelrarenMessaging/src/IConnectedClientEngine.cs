/*
 * Adds raw byte sending, a disconnect event and a settable channel to the client engine.
 */
using System;

namespace Velraren.Messaging
{
  public interface IConnectedClientEngine : IClientEngine
  {
    void Send(byte[] data);
    event EventHandler Disconnected;
    IMessagingChannel Channel { get; set; }
  }
}
