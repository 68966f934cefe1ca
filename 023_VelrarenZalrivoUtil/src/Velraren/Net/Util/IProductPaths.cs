namespace Velraren.Net.Util
{
    /// <summary>
    /// Folders of an installed product: its program files, its data and its logs.
    /// </summary>
    public interface IProductPaths
    {
        string ProgramFiles { get; }

        string ProgramData { get; }

        string LogsFolder { get; }
    }
}
