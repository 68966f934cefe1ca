namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Where the console's server answers and whether it runs, as the console's web host page
    /// reads them.
    /// </summary>
    public interface IZalrivoWebserviceConfiguration
    {
        string ServiceUrl { get; }

        bool ServiceRunning { get; }
    }
}
