namespace Velraren.Zalrivo.ComputerCatalog.Iface {
    /// <summary>
    /// The computer catalog with its node cache, as the server core holds it; the activity window
    /// (seconds) follows the load balancing level.
    /// </summary>
    public interface ICachingComputerCatalog : IComputerCatalog, INodeCache {
        int ActivityWindow { get; set; }
    }
}
