/*
 * Contract that exposes the current context transaction as a read-only property.
 */
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    public interface ITransactionProvider
    {
        IContextTransaction CurrentTransaction { get; }
    }
}
