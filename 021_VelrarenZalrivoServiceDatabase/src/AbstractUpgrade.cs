/*
 * Base for upgrade steps whose subclasses implement Execute; Version is int.Parse of the class
 * name after RemovePrefix("Upgrade"), so that remainder must be a plain integer or parsing throws.
 */
using System;
using System.Data.SqlClient;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Database
{
    public abstract class AbstractUpgrade
    {
        protected string _connectionString;
        public bool _databaseOwnership;

        public abstract void Execute();

        public virtual int Version
        {
            get
            {
                return int.Parse(GetType().Name.RemovePrefix("Upgrade"));
            }
        }

        protected AbstractUpgrade(string connectionString, bool databaseOwnership)
        {
            _connectionString = connectionString;
            _databaseOwnership = databaseOwnership;
        }
    }
}
