using System;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// A database context with its own open transaction; see ZalrivoDataContext.
    /// </summary>
    public interface IContextTransaction : IDisposable
    {
        ZalrivoEntities DataContext { get; }

        void Commit();

        void SaveChanges();

        void Rollback();

        void AcceptAllChanges(IObjectWithChangeTracker entity);
    }

    public enum TxState
    {
        Active,
        Committed,
        RolledBack,
        Disposed
    }
}
