namespace Velraren.Messaging
{
  /// <summary>
  /// Correlation ID counter interface.
  /// </summary>
  public interface ICorrelationIdCounter
  {
    /// <summary>
    /// Generates next unique value.
    /// </summary>
    int Next();
  }
}
