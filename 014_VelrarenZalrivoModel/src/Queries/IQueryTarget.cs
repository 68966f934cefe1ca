namespace Velraren.Zalrivo.Model.Queries
{
    /// <summary>
    /// Marks the constant that stands for the queried set inside a remote query expression; the
    /// server replaces it with the real set before the query runs.
    /// </summary>
    public interface IQueryTarget
    {
    }
}
