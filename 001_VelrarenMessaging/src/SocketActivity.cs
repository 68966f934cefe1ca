/*
 * Signature of the ISocket Activity event, passing the socket and activity details.
 */
namespace Velraren.Messaging
{
  public delegate void SocketActivity(ISocket sender, SocketActivityArgs args);
}
