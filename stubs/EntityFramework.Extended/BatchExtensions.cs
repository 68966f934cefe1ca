// Stand-in for the batch Delete of EntityFramework.Extended (namespace EntityFramework.Extensions),
// which no registry serves for this use. It deletes the rows a query selects with one DELETE statement
// built from the query's own SQL, without loading the entities, and runs it through EF6's
// ObjectContext.ExecuteStoreCommand, so it joins the context's current transaction.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace EntityFramework.Extensions
{
    public static class BatchExtensions
    {
        /// <summary>Deletes the rows that match the filter; returns how many were deleted.</summary>
        public static int Delete<TEntity>(this IQueryable<TEntity> source, Expression<Func<TEntity, bool>> filter)
            where TEntity : class
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            return source.Where(filter).Delete();
        }

        /// <summary>Deletes the rows that the query selects; returns how many were deleted.</summary>
        public static int Delete<TEntity>(this IQueryable<TEntity> source)
            where TEntity : class
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            ObjectQuery<TEntity> query = source as ObjectQuery<TEntity>;
            if (query == null)
            {
                throw new ArgumentException("Delete needs a query of an ObjectContext (ObjectSet or ObjectQuery).", "source");
            }
            ObjectContext context = query.Context;

            // The SELECT statement of the query; this also fills query.Parameters with the values
            // captured by the LINQ expression (p__linq__0, ...).
            string selectSql = query.ToTraceString();

            StoreTarget target = FindStoreTarget(context.MetadataWorkspace, typeof(TEntity));
            string sql = BuildDeleteSql(target, selectSql);

            DbConnection storeConnection = ((EntityConnection)context.Connection).StoreConnection;
            DbProviderFactory factory = DbProviderFactories.GetFactory(storeConnection);
            List<object> parameters = new List<object>();
            foreach (ObjectParameter objectParameter in query.Parameters)
            {
                DbParameter parameter = factory.CreateParameter();
                parameter.ParameterName = "@" + objectParameter.Name;
                parameter.Value = objectParameter.Value ?? DBNull.Value;
                parameters.Add(parameter);
            }
            return context.ExecuteStoreCommand(sql, parameters.ToArray());
        }

        /// <summary>
        /// DELETE FROM [schema].[table] WHERE [key] IN (SELECT j1.[key] FROM (select) AS j1), or for a
        /// composite key WHERE EXISTS over the select joined on every key column. EF's SELECT of a
        /// whole entity names each column it reads from the table after that store column.
        /// </summary>
        private static string BuildDeleteSql(StoreTarget target, string selectSql)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("DELETE FROM ").Append(target.Table);
            if (target.Keys.Count == 1)
            {
                string key = Quote(target.Keys[0]);
                sql.Append(" WHERE ").Append(key)
                   .Append(" IN (SELECT j1.").Append(key)
                   .Append(" FROM (").Append(selectSql).Append(") AS j1)");
            }
            else
            {
                sql.Append(" WHERE EXISTS (SELECT 1 FROM (").Append(selectSql).Append(") AS j1 WHERE ");
                for (int i = 0; i < target.Keys.Count; i++)
                {
                    if (i > 0)
                    {
                        sql.Append(" AND ");
                    }
                    string key = Quote(target.Keys[i]);
                    sql.Append("j1.").Append(key).Append(" = ").Append(target.Table).Append('.').Append(key);
                }
                sql.Append(')');
            }
            return sql.ToString();
        }

        /// <summary>
        /// The store table of the entity type and its key columns, read from the mapping between the
        /// conceptual entity set and the store entity set.
        /// </summary>
        private static StoreTarget FindStoreTarget(MetadataWorkspace workspace, Type clrType)
        {
            ObjectItemCollection objectItems = (ObjectItemCollection)workspace.GetItemCollection(DataSpace.OSpace);
            EntityType objectType = objectItems.GetItems<EntityType>().FirstOrDefault(t => objectItems.GetClrType(t) == clrType);
            if (objectType == null)
            {
                throw new InvalidOperationException(string.Format("{0} is not an entity type of the model.", clrType.FullName));
            }
            EntityType entityType = (EntityType)workspace.GetEdmSpaceType(objectType);

            foreach (EntityContainerMapping containerMapping in workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace))
            {
                foreach (EntitySetMapping setMapping in containerMapping.EntitySetMappings)
                {
                    foreach (EntityTypeMapping typeMapping in setMapping.EntityTypeMappings)
                    {
                        if (!Maps(typeMapping, entityType))
                        {
                            continue;
                        }
                        foreach (MappingFragment fragment in typeMapping.Fragments)
                        {
                            StoreTarget target = TargetOf(fragment, entityType);
                            if (target != null)
                            {
                                return target;
                            }
                        }
                    }
                }
            }
            throw new InvalidOperationException(string.Format("No store table is mapped to the keys of {0}.", entityType.FullName));
        }

        /// <summary>True when the mapping covers the type itself, or the type as one of its base types.</summary>
        private static bool Maps(EntityTypeMapping typeMapping, EntityType entityType)
        {
            if (typeMapping.EntityTypes.Contains(entityType))
            {
                return true;
            }
            for (EdmType type = entityType; type != null; type = type.BaseType)
            {
                if (typeMapping.IsOfEntityTypes.Contains(type))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The fragment's table when it maps every key property of the type, else null.</summary>
        private static StoreTarget TargetOf(MappingFragment fragment, EntityType entityType)
        {
            EntitySet storeSet = fragment.StoreEntitySet;
            if (!string.IsNullOrEmpty(storeSet.DefiningQuery))
            {
                throw new NotSupportedException(string.Format("{0} is mapped to a defining query, which cannot be deleted from.", entityType.FullName));
            }
            List<string> keys = new List<string>();
            foreach (EdmMember keyMember in entityType.KeyMembers)
            {
                ScalarPropertyMapping mapping = fragment.PropertyMappings.OfType<ScalarPropertyMapping>()
                    .FirstOrDefault(m => m.Property.Name == keyMember.Name);
                if (mapping == null)
                {
                    return null;
                }
                keys.Add(mapping.Column.Name);
            }
            // As EF's SQL Server generator names a table: the schema, or else the container's name.
            string schema = string.IsNullOrEmpty(storeSet.Schema) ? storeSet.EntityContainer.Name : storeSet.Schema;
            string table = string.IsNullOrEmpty(storeSet.Table) ? storeSet.Name : storeSet.Table;
            return new StoreTarget(Quote(schema) + "." + Quote(table), keys);
        }

        private static string Quote(string identifier)
        {
            return "[" + identifier.Replace("]", "]]") + "]";
        }

        private sealed class StoreTarget
        {
            public StoreTarget(string table, List<string> keys)
            {
                Table = table;
                Keys = keys;
            }

            /// <summary>The quoted [schema].[table].</summary>
            public string Table { get; private set; }

            /// <summary>The store columns of the key.</summary>
            public List<string> Keys { get; private set; }
        }
    }
}
