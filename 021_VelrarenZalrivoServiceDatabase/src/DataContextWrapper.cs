/*
 * Holds a ZalrivoEntities context that is either passed in, directly or through an
 * IContextTransaction, or created here from a connection string. Dispose releases the context only
 * when this wrapper created it, so a using block never closes a context shared with a caller or a
 * transaction.
 */
using System;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Database
{
    public class DataContextWrapper : IDisposable
    {
        public ZalrivoEntities DataContext { get; private set; }
        public bool CreatedNew { get; private set; }

        public DataContextWrapper(string connectionString, ZalrivoEntities dataContext = null)
        {
            if (dataContext == null)
            {
                Initialize(connectionString);
            }
            else
            {
                DataContext = dataContext;
            }
        }

        public DataContextWrapper (string connectionString, IContextTransaction tx = null)
        {
            if (tx == null)
            {
                Initialize(connectionString);
            }
            else
            {
                DataContext = tx.DataContext;
            }
        }

        private void Initialize(string connectionString)
        {
            // Records ownership. When a context is passed in, CreatedNew stays false, and Dispose
            // leaves that context open.
            CreatedNew = true;
            DataContext = new ZalrivoEntities(connectionString);
        }

        public void Dispose()
        {
            if (CreatedNew)
            {
                DataContext.Dispose();
            }
        }
    }
}
