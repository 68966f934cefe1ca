namespace Velraren.Net.Util
{
    /// <summary>
    /// Holds the paths of the running product; each program sets them once at its start.
    /// </summary>
    public static class ProductPaths
    {
        public static IProductPaths Instance { get; private set; }

        public static void Initialize(IProductPaths paths)
        {
            Instance = paths;
        }
    }
}
