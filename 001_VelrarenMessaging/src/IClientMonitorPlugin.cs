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

    /// <summary>
    /// How long a client connection may stay silent before the monitor treats it as inactive and
    /// closes it. The server widens or narrows it with the load balancing level.
    /// </summary>
    System.TimeSpan ActivityWindow
    {
      get;
      set;
    }
  }
}
