/*
 * Signature of the client monitor's ChannelError event, with sender and error details.
 */
namespace Velraren.Messaging
{
  public delegate void MonitorChannelErrorDelegate(object sender, MonitorChannelErrorDelegateArgs args);
}
