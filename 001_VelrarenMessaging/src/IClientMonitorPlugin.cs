namespace Velraren.Messaging
{
  /// <summary>
  /// Represents a monitor plugin.
  /// </summary>
  public interface IClientMonitorPlugin
  {
    /// <summary>
    /// The serverprotocol this monitor implemets for instance TCP.
    /// </summary>
    string Protocol
    {
      // Read-only: a plugin reports its protocol but never changes it.
      get;
    }
  }
}
