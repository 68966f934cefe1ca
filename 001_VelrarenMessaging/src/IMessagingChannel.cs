/*
 * Exposes the remote network endpoint that a messaging channel is connected to.
 */
using System.Net;

namespace Velraren.Messaging
{
  public interface IMessagingChannel
  {
    EndPoint RemoteEndpoint { get; }
  }
}
