using System.Data;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// A database part that opens transactions on its own context, which callers hand on to its
    /// methods so that several calls share one transaction.
    /// </summary>
    public interface IContextTransactionChainOfResponsibility
    {
        IContextTransaction OpenTransaction();

        IContextTransaction OpenTransaction(IsolationLevel? isolationLevel);
    }
}
