/*
 * Reads and writes configuration kept in the database through Entity Framework. It covers native
 * properties, which are keyed by a path and may be scoped to a node group, task type or job; typed
 * configuration classes, stored as one row per field; and single items such as product edition,
 * installation id, mirror update status and license history. When a cache provider is present,
 * node-group and global property lists are cached, and after changes they must be evicted through
 * the Invalidate methods. Methods that take an IContextTransaction go through DataContextWrapper
 * so they can work inside the caller's transaction. Most other methods open their own
 * ZalrivoEntities context per call and save before returning. Most queries treat a row as live
 * when Deleted is null or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.SqlServer;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Text;
using Velraren.LinqExtensions;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Converters;
using log4net;
using EntityFramework.Extensions;

namespace Velraren.Zalrivo.Service.Database
{
	/// <summary>
	/// Uses _entityConnectionString, _cacheProvider, _cacheLookupStorage and OpenTransaction, which
	/// this class does not declare and so inherits from AbstractDatabase.
	/// </summary>
	public class ConfigurationDatabase : AbstractDatabase, IConfigurationDatabase
	{
		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Split and Join both use this separator, so a value round-trips: installer names a and b
		/// are stored as "a;b" and read back as ["a","b"].
		/// </summary>
		private const string ComponentDelimiter = ";";

        public ConfigurationDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase )
            : base(entityConnectionString, rawConnectionString, specificDatabase)
        {
        }
		
		/// <summary>
		/// GlobalProperties serves as the cache key of the global property list and also as the
		/// object locked while that list is loaded or evicted.
		/// </summary>
		public class CacheLookupTokens
		{
			public const string GlobalProperties = "GlobalProperties";
		}

        /// <summary>
        /// Matches the exact path, then ANDs one condition for each scope id that is given. For
        /// example, with nodeGroupId and jobId set and taskTypeId null, only PropertyPath and JobId
        /// are compared. With every id null, any row with that path matches, whatever its scope.
        /// Deleted rows are not filtered out. SingleOrDefault returns null when no row matches and
        /// throws when several rows match.
        /// </summary>
        public NativeProperty LoadProperty(string propertyPath, Guid? nodeGroupId, Guid? taskTypeId, Guid? jobId, IContextTransaction tx = null)
        {
            // Capacity 3 covers the most conditions that can be added below.
            var conditions = new List<Expression<Func<NativeProperty, bool>>>(3);
            // A job's property is looked up without its node group.
            if (nodeGroupId.HasValue && !jobId.HasValue)
            {
                // Value is read only after HasValue has been checked, so the nullable is never
                // dereferenced empty.
                conditions.Add(x => x.NodeGroupId == nodeGroupId.Value);
            }
            if (taskTypeId.HasValue)
            {
                conditions.Add(x => x.TaskTypeId == taskTypeId.Value);
            }
            if (jobId.HasValue)
            {
                conditions.Add(x => x.JobId == jobId.Value);
            }

            // Passing tx lets the lookup run in the caller's transaction when one is supplied.
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                IQueryable<NativeProperty> query = ctx.DataContext.NativeProperties
                    .Where(x => x.PropertyPath == propertyPath);

                if (conditions.Count > 0)
                {
                    // Each Where narrows the query further, so the conditions combine with AND.
                    foreach (var condition in conditions)
                        query = query.Where(condition);
                }
                return query.SingleOrDefault();
            }
        }

		/// <summary>
		/// Compiled once for the class. It returns only live rows whose NodeGroupId equals the
		/// group. Global rows are fetched by a separate query and appended by the caller.
		/// </summary>
		private static readonly Func<ZalrivoEntities, Guid, IEnumerable<NativeProperty>> GetNativePropertiesForNodeGroupQuery = System.Data.Entity.Core.Objects.CompiledQuery.Compile((ZalrivoEntities ctx, Guid nodeGroupId) => ctx.NativeProperties
				.Where(p => (p.Deleted == null || p.Deleted == false) && p.NodeGroupId == nodeGroupId));

		/// <summary>
		/// Builds the cache key for one node group's property list. GetNativePropertiesForNodeGroup
		/// and InvalidatePropertiesForNodeGroupCache both lock on the instance that
		/// _cacheLookupStorage.Get returns for this lookup.
		/// </summary>
		public class NodeGroupPropertiesLookup : CacheLookup<string>
		{
			private readonly Guid _nodeGroupId;

			public NodeGroupPropertiesLookup(Guid nodeGroupId)
			{
				_nodeGroupId = nodeGroupId;
			}

			protected override string GetKeyInternal()
			{
				// The key is the class name followed by the group's Guid text, so each group gets
				// its own cache entry.
				return typeof(NodeGroupPropertiesLookup).Name + _nodeGroupId;
			}
		}

		/// <summary>
		/// Returns the group's live properties followed by the global ones, as one newly built
		/// list. With a cache provider, each of the two lists is read from the cache and, on a
		/// miss, loaded and stored. Without a cache provider, both lists are queried on every call.
		/// A path defined both in the group and globally appears twice in the result, group row
		/// first.
		/// </summary>
		public IEnumerable<NativeProperty> GetNativePropertiesForNodeGroup(Guid nodeGroupId)
		{
			// The lookup is resolved even when no cache is configured. It is used only in the
			// cached branch.
			var lookup = _cacheLookupStorage.Get(new NodeGroupPropertiesLookup(nodeGroupId));

			IList<NativeProperty> nodeGroupProperties;
			IList<NativeProperty> globalProperties;

			if (_cacheProvider != null)
			{
				nodeGroupProperties = _cacheProvider.Get<IList<NativeProperty>>(lookup.Key);

				if (nodeGroupProperties == null)
				{
					// Locking the lookup makes this load wait while an invalidation of the same
					// group runs, and the reverse.
					lock (lookup)
					{
						if (nodeGroupProperties == null)
						{
							nodeGroupProperties = GetNativePropertiesForNodeGroupInternal(nodeGroupId);
							// An empty CacheItemPolicy sets no expiration here, so the entry stays
							// until InvalidatePropertiesForNodeGroupCache removes it.
							_cacheProvider.Set(lookup.Key, nodeGroupProperties, new CacheItemPolicy());
						}
					}
				}
				else
				{
					_log.DebugFormat("Native properties for node group {0} found in internal cache.", nodeGroupId);
				}

				// One cache entry under a fixed key holds the global list for all node groups.
				globalProperties = _cacheProvider.Get<IList<NativeProperty>>(CacheLookupTokens.GlobalProperties);

				if (globalProperties == null)
				{
					// Uses the same lock as InvalidateGlobalPropertiesCache.
					lock (CacheLookupTokens.GlobalProperties)
					{
						if (globalProperties == null)
						{
							globalProperties = GetGlobalPropertiesInternal();
							_cacheProvider.Set(CacheLookupTokens.GlobalProperties, globalProperties, new CacheItemPolicy());
						}
					}
				}
				else
				{
					_log.DebugFormat("Global properties found in internal cache.", nodeGroupId);
				}

				// ToList builds a new list, so callers never receive the cached list object
				// itself.
				return nodeGroupProperties.Concat(globalProperties).ToList();
			}

			// Without a cache provider, both lists come straight from the database.
			nodeGroupProperties = GetNativePropertiesForNodeGroupInternal(nodeGroupId);
			globalProperties = GetGlobalPropertiesInternal();

			return nodeGroupProperties.Concat(globalProperties).ToList();
		}

		/// <summary>
		/// ToList materializes the rows before the context is disposed, so the list can be used
		/// after the using block ends.
		/// </summary>
		private IList<NativeProperty> GetNativePropertiesForNodeGroupInternal(Guid nodeGroupId) 
		{
			_log.DebugFormat("Loading properties for node group {0}.", nodeGroupId);
			
			using(var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				var retVal = GetNativePropertiesForNodeGroupQuery(ctx, nodeGroupId);

				return retVal.ToList();
			}
		}

		/// <summary>
		/// A property counts as global when it is live and has no node group, no job and no task
		/// type.
		/// </summary>
		private static readonly Func<ZalrivoEntities, IEnumerable<NativeProperty>> GetGlobalNativeProperties = System.Data.Entity.Core.Objects.CompiledQuery.Compile((ZalrivoEntities ctx) => ctx.NativeProperties
				.Where(p => (p.Deleted == null || p.Deleted == false) && p.NodeGroupId == null && p.JobId == null && p.TaskTypeId == null));

		private IList<NativeProperty> GetGlobalPropertiesInternal()
		{
			_log.DebugFormat("Loading global properties.");

			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				var retVal = GetGlobalNativeProperties(ctx);

				return retVal.ToList();
			}
		}

		/// <summary>
		/// Removes the group's cached list while holding that group's lookup lock, so the next
		/// GetNativePropertiesForNodeGroup call reloads it. Does nothing when no cache provider is
		/// set.
		/// </summary>
		public void InvalidatePropertiesForNodeGroupCache(Guid nodeGroupId)
		{
			if (_cacheProvider != null)
			{
				var lookup = _cacheLookupStorage.Get(new NodeGroupPropertiesLookup(nodeGroupId));
				lock (lookup)
				{
					_cacheProvider.Remove(lookup.Key);
				}
			}
		}

		/// <summary>
		/// Evicts the shared global list, which forces a reload for every node group on the next
		/// read. Does nothing without a cache provider.
		/// </summary>
		public void InvalidateGlobalPropertiesCache()
		{
			if (_cacheProvider != null)
			{
				lock (CacheLookupTokens.GlobalProperties)
				{
					_cacheProvider.Remove(CacheLookupTokens.GlobalProperties);
				}
			}
		}

		/// <summary>
		/// Finds the live property with this exact path, whatever its scope. The path is passed as
		/// an Entity SQL parameter. SingleOrDefault throws if more than one live row has the path.
		/// </summary>
		private NativeProperty QueryExcludedComponents(ZalrivoEntities context, string databaseKey)
		{
			var query = new ObjectQuery<NativeProperty>(@"SELECT VALUE p FROM NativeProperties AS p WHERE (p.Deleted IS NULL OR p.Deleted == false) AND p.PropertyPath=@propPath", context) 
			{ 
				Parameters = 
				{ 
					new ObjectParameter("propPath", databaseKey)
				}
			};
			return query.SingleOrDefault();
		}

		/// <summary>
		/// Reads the install-default property, splits its value into installer names, and returns
		/// the components whose InstallerName is one of them. An empty list is returned when the
		/// property does not exist. If the value is the empty string, Split yields one empty name,
		/// so only components with an empty InstallerName would match.
		/// </summary>
		public IEnumerable<VelrarenComponent> GetExcludedComponents()
		{
			IList<VelrarenComponent> excludedComponents = new List<VelrarenComponent>();
			using (var context = new ZalrivoEntities(_entityConnectionString))
			{
				// Must equal the path used in SaveExcludedComponents, because both methods read
				// and write the same row.
				const string productKey = "avastcfg://zalrivo/install/default";
				NativeProperty prop = QueryExcludedComponents(context, productKey);

				if (prop != null)
				{
					// For example, "a;b" becomes ["a","b"]. The Contains on this array is used
					// inside the query to filter the components.
					string[] componentInstallNames = prop.PropertyValue.Split(ComponentDelimiter.ToCharArray());
					excludedComponents = context.VelrarenComponents       
											.Where(c => componentInstallNames.Contains(c.InstallerName)).ToList();				
				}
			}
			return excludedComponents;
		}

		/// <summary>
		/// Creates the install-default property or overwrites its value with the chosen components'
		/// installer names joined by ";". An empty sequence stores the empty string.
		/// </summary>
		public void SaveExcludedComponents(IEnumerable<VelrarenComponent> choosenComponents)
		{
		    using (var context = new ZalrivoEntities(_entityConnectionString))
		    {
                const string productKey = "avastcfg://zalrivo/install/default";
                var prop = QueryExcludedComponents(context, productKey);
                    
                if (prop == null)
                {
                    // The new row gets a fresh id and the fixed path. NodeGroupId, TaskTypeId and
                    // JobId are left unset.
                    prop = new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = productKey };
                    // Tracking starts before PropertyValue is assigned, so the self-tracking
                    // entity records the change that ApplyChanges then pushes into the context.
                    prop.StartTracking();
                    context.NativeProperties.AddObject(prop);
                }
                else
                {
                    prop.StartTracking();
                }

                prop.PropertyValue = string.Join(ComponentDelimiter, choosenComponents.Select(c => c.InstallerName));
                // Applies the tracked state, an insert or a modification, to the context before
                // the single SaveChanges below.
                context.NativeProperties.ApplyChanges(prop);

                context.SaveChanges();
            }
		}

		/// <summary>
		/// Physically removes every property whose TaskTypeId matches, soft-deleted rows included,
		/// and commits them all in one SaveChanges.
		/// </summary>
		public void DeleteObsoleteTaskTypeNativeProperties(Guid taskType)
		{
			using(var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				var propertiesToDelete = ctx.NativeProperties.Where(p => p.TaskTypeId == taskType);

				foreach (var nativeProperty in propertiesToDelete)
				{
					ctx.NativeProperties.DeleteObject(nativeProperty);
				}

				ctx.SaveChanges();
			}
		}

		/// <summary>
		/// Returns every row with this exact path, in any scope and including soft-deleted rows.
		/// </summary>
		public IEnumerable<NativeProperty> GetNativeProperties(string path)
		{
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				var props = ctx.NativeProperties.Where(p => p.PropertyPath == path);

				return props.ToList();
			}
		}

		/// <summary>
		/// Physically deletes all rows whose path is in the array, in any scope. An empty array
		/// matches no rows, so SaveChanges has nothing to write.
		/// </summary>
		public void DeleteNativeProperties(params string[] propertyKeysToRemove)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				IQueryable<NativeProperty> props = ctx.NativeProperties.Where(p => propertyKeysToRemove.Contains(p.PropertyPath));

				foreach (NativeProperty nativeProperty in props)
				{
					ctx.NativeProperties.DeleteObject(nativeProperty);
				}

				ctx.SaveChanges();
			}
		}

		/// <summary>
		/// Keeps the matching rows and their scopes but sets each value to the empty string, saved
		/// in one SaveChanges.
		/// </summary>
		public void EmptyNativeProperties(params string[] propertyKeysToEmpty)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				IQueryable<NativeProperty> props = ctx.NativeProperties.Where(p => propertyKeysToEmpty.Contains(p.PropertyPath));

				foreach (NativeProperty nativeProperty in props)
				{
					nativeProperty.PropertyValue = string.Empty;
				}

				ctx.SaveChanges();
			}
		}

		/// <summary>
		/// Returns live properties of the node group that contains the given node whose path
		/// contains either the fixed marker text or providerName. Contains is a substring test, so
		/// a providerName of "X" matches any path with "X" anywhere in it. Properties with no node
		/// group cannot satisfy the Nodes.Any condition.
		/// </summary>
		private static readonly Func<ZalrivoEntities, Guid, string, IEnumerable<NativeProperty>> GetProviderPropertiesForNodeQuery = System.Data.Entity.Core.Objects.CompiledQuery.Compile((
				ZalrivoEntities ctx, Guid nodeId, string providerName) => ctx.NativeProperties
						.Where(p => 
							(p.Deleted == null || p.Deleted == false) 
							&& (p.PropertyPath.Contains("***ProviderINI***") || p.PropertyPath.Contains(providerName))
							&& p.NodeGroup.Nodes.Any(x => x.NodeId == nodeId)));

		/// <summary>
		/// computerId is compared against NodeId.
		/// </summary>
		public IEnumerable<NativeProperty> GetProviderPropertiesForNode(Guid computerId, string providerName)
		{
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				var props = GetProviderPropertiesForNodeQuery(ctx, computerId, providerName);

				return props.ToList();
			}
		}


		/// <summary>
		/// First resolves the node. If no node is found and computerId is Guid.Empty, wildcard is
		/// used as a full exact path in any scope. If no node is found for any other id, it logs a
		/// warning and returns null. If the node exists, the query is limited to its owner group:
		/// either a listing under the fixed root, or a prefix match on wildcard.
		/// </summary>
		[Obsolete("This method doesn't fully works. Use GetProviderPropertiesForNode or GetNativePropertiesForNodeGroup instead")]
		public NativeProperty[] LoadProperties(Guid computerId, string wildcard)
		{
			try
			{
				using(var ctx = new ZalrivoEntities(_entityConnectionString))
				{
					var computerQuery = new ObjectQuery<Node>(@"SELECT VALUE n FROM Nodes AS n WHERE n.NodeId=@computerId", ctx)
					{
						Parameters = 
						{ 
							new ObjectParameter("computerId", computerId)
						}
					};

					var comp = computerQuery.FirstOrDefault();
					
					if (comp == null)
					{
						// In this case wildcard is compared whole against PropertyPath, with no
						// scheme prefix and no pattern.
						if (computerId == Guid.Empty)
						{
							return new ObjectQuery<NativeProperty>(LoadPropertyExactESql, ctx)
							{
								Parameters = 
								{ 
									new ObjectParameter("propPath", wildcard)
								}
							}.ToArray();
						}
						_log.Warn("Node not found!");
						return null;
					}

					if (string.IsNullOrEmpty(wildcard))
					{
						// With no wildcard, returns the group's properties under the velraren5
						// root, leaving out paths whose next character is "*" or "{".
						var props = new ObjectQuery<NativeProperty>
							(@"SELECT VALUE p FROM NativeProperties AS p WHERE (p.Deleted IS NULL OR p.Deleted == false ) AND p.PropertyPath LIKE 'avastcfg://velraren5/%' AND p.PropertyPath NOT LIKE 'avastcfg://velraren5/*%' AND p.PropertyPath NOT LIKE 'avastcfg://velraren5/{%' AND p.NodeGroupId == @groupId", ctx)
								{
									Parameters = 
									{
										new ObjectParameter("groupId", comp.OwnerGroupId)
									}
								};

						return props.ToArray();
					}
					
					// The fixed scheme is prepended and a trailing % is added, so wildcard "abc"
					// becomes the scheme followed by "abc%", a prefix match. Any % or _ inside
					// wildcard also act as LIKE patterns.
					var paramPath = string.Format("avastcfg://{0}", wildcard);
		
					var nodeTreeConfigQuery = new ObjectQuery<NativeProperty>
						(@"SELECT VALUE p FROM NativeProperties AS p WHERE (p.Deleted IS NULL OR p.Deleted == false) AND p.PropertyPath LIKE @pathPattern AND p.NodeGroupId == @groupId", ctx)
						{
							Parameters = 
								{
									new ObjectParameter("pathPattern", paramPath + "%"),
									new ObjectParameter("groupId", comp.OwnerGroupId)
								}
						};
					return nodeTreeConfigQuery.ToArray();
				}
			}
			catch (Exception e)
			{
				// The error is logged and rethrown with throw;, which keeps the original stack
				// trace.
				_log.Error("Error while loading properties from database.", e);
				throw;
			}
		}



		/// <summary>
		/// Returns all rows whose path is in the array, in any scope and including soft-deleted
		/// rows, read through the caller's transaction when tx is given.
		/// </summary>
		public NativeProperty[] LoadProperties(string[] propertyPaths, IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
                var props = ctx.DataContext.NativeProperties.Where(x => propertyPaths.Contains(x.PropertyPath));
                return props.ToArray();
			}
		}

		/// <summary>
		/// For non-null Deleted, "!= true" is the same as "== false", so this matches the live-row
		/// rule used elsewhere.
		/// </summary>
		private const string LoadPropertyExactESql =
			@"SELECT VALUE p FROM NativeProperties AS p WHERE (p.Deleted IS NULL OR p.Deleted != true) AND p.PropertyPath == @propPath";

		/// <summary>
		/// Selects live properties by JobId. LoadTaskDefinition is the only method that uses it.
		/// </summary>
		const string LoadJobPropertiesESql = @"SELECT VALUE p FROM NativeProperties AS p WHERE (p.Deleted IS NULL OR p.Deleted != true) AND p.JobId == @jobId";
		

		/// <summary>
		/// taskGuid is treated as a job id. The result is every live property belonging to that
		/// job.
		/// </summary>
		public NativeProperty[] LoadTaskDefinition(Guid taskGuid)
		{
			try
			{
				using (var ctx = new ZalrivoEntities(_entityConnectionString))
				{
					return new ObjectQuery<NativeProperty>(LoadJobPropertiesESql, ctx)
					{
						Parameters =
						{ 
							new ObjectParameter("jobId", taskGuid)
						}
					}.ToArray();
				}
			}
			catch (Exception e)
			{
				_log.Error("Error while loading properties from database.", e);
				throw;
			}
		}

		/// <summary>
		/// Delegates to the Type overload and casts. The new() constraint matches the Activator
		/// call made there.
		/// </summary>
		public T LoadConfiguration<T>() where T : IConfigurationClass, new()
		{
			return (T) LoadConfiguration(typeof (T));
		}

		/// <summary>
		/// CommonConfiguration is loaded through its DAO. Any other type is created with its
		/// default field values. Then, for each public instance field, the row whose class and item
		/// name match is read and converted. A missing row, or a field type outside string, short,
		/// long, int, enum, string[] and bool, leaves the field at its default. A failure on one
		/// field is logged and skipped. Only failures outside the field loop are rethrown.
		/// </summary>
		public object LoadConfiguration(Type type)
		{
            if (type == typeof (CommonConfiguration))
            {
                return LoadCommonConfiguration();
            }

			// Needs a public parameterless constructor. The cast throws if the type does not
			// implement IConfigurationClass.
			var configurationObj = (IConfigurationClass)Activator.CreateInstance(type);
			try
			{
				using (var ctx = new ZalrivoEntities(_entityConnectionString))
				{
					var configurationClass = ConfigurationClassHelpers.Class(configurationObj);
					// This query is only composed here. Each field adds its own Where below, so
					// there is one database round trip per field.
					var configurationQuery = ctx.Configurations.Where(i => i.ConfigurationClass == configurationClass);

					foreach (var fieldInfo in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
					{
						var attributeName = string.Empty;
						try
						{
							// If a field has no such attribute, the Name read or the cast throws.
							// The catch below logs it and the field keeps its default.
							var configItemAttribute = (ConfigurationItemAttribute)ConfigurationItemHelpers.ConfigurationAttribute(fieldInfo);
							attributeName = configItemAttribute.Name;
							var stringEncode = StringEncodeFactory.CreateEncode(configItemAttribute.Encoding);
							// FirstOrDefault takes the first row if the same item name is stored
							// more than once for the class.
							var dbField = configurationQuery.Where(i => i.ConfigurationItem == attributeName).FirstOrDefault();
							if (dbField == null)
							{
								continue;
							}

							if (fieldInfo.FieldType == typeof (string))
							{
								fieldInfo.SetValue(configurationObj, stringEncode.Decode(dbField.ConfigurationValue));
							}
							else if (fieldInfo.FieldType == typeof (short))
							{
								// The numeric and bool Parse calls throw on malformed text. That
								// is caught per field, so the field stays at its default.
								fieldInfo.SetValue(configurationObj, short.Parse(stringEncode.Decode(dbField.ConfigurationValue)));
							}
							else if (fieldInfo.FieldType == typeof (long))
							{
								fieldInfo.SetValue(configurationObj, long.Parse(stringEncode.Decode(dbField.ConfigurationValue)));
							}
							else if (fieldInfo.FieldType == typeof (int))
							{
								fieldInfo.SetValue(configurationObj, int.Parse(stringEncode.Decode(dbField.ConfigurationValue)));
							}
							else if (fieldInfo.FieldType.IsEnum)
							{
								// Enum values are parsed from the raw stored text without Decode.
								// Parsing accepts a member name or a numeric string and is
								// case-sensitive.
								fieldInfo.SetValue(configurationObj, Enum.Parse(fieldInfo.FieldType, dbField.ConfigurationValue));
							}
							else if (fieldInfo.FieldType == typeof (string[]))
							{
								var converter = new StringArrConverter();
								fieldInfo.SetValue(configurationObj, converter.ConvertFrom(stringEncode.Decode(dbField.ConfigurationValue)));
							}
							else if (fieldInfo.FieldType == typeof (bool))
							{
								fieldInfo.SetValue(configurationObj, bool.Parse(stringEncode.Decode(dbField.ConfigurationValue)));
							}
						}
						catch (Exception e)
						{
							// attributeName is still empty here when the failure happened before
							// the attribute's Name was read.
							_log.Error("Configuration error, item " + attributeName + " will retain default value.", e);
						}
					}
					// The connection is closed explicitly after all field reads, before the
					// context is disposed.
					ctx.Connection.Close();
				}
			}
			catch (Exception e)
			{
				_log.Error("Error while loading configuration. ", e);
				throw;
			}

			return configurationObj;
		}

		private CommonConfiguration LoadCommonConfiguration()
		{
            // The CommonConfiguration DAO is taken from the factory singleton on each call.
            var configDAO = ConfigurationDAOFactory.Instance.GetConfigurationDAO<CommonConfiguration>();
		    return configDAO.Load();
		}

		private void SaveCommonConfiguration(CommonConfiguration configuration)
		{
            var configDAO = ConfigurationDAOFactory.Instance.GetConfigurationDAO<CommonConfiguration>();
            configDAO.Save(configuration);
		}

		/// <summary>
		/// Upserts one row per public field under the configuration's class name and writes them
		/// all in one SaveChanges. A NotSupportedException skips only that field. Any other
		/// exception ends the loop before SaveChanges, so none of the fields are written, and it is
		/// logged with the type name and rethrown. A null configuration throws
		/// ArgumentNullException before anything else.
		/// </summary>
		public void SaveConfiguration(IConfigurationClass configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}
			try
			{
			    if (configuration is CommonConfiguration)
			    {
                    SaveCommonConfiguration((CommonConfiguration)configuration);
                    return;
			    }


				using (var ctx = new ZalrivoEntities(_entityConnectionString))
				{
					var configurationClass = ConfigurationClassHelpers.Class(configuration);
					var configurationQuery = ctx.Configurations.Where(i => i.ConfigurationClass == configurationClass);
					foreach (var fieldInfo in configuration.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
					{
						try
						{
							var attribute = (ConfigurationItemAttribute)ConfigurationItemHelpers.ConfigurationAttribute(fieldInfo);
							var attributeName = attribute.Name;
							var dbField = configurationQuery.Where(db => db.ConfigurationItem == attributeName);

							var encode = StringEncodeFactory.CreateEncode(attribute.Encoding);

							// With no existing row, a new one is built with a fresh ItemId and the
							// class and item names.
							var cfgValue = dbField.FirstOrDefault() ?? new Model.Configuration 
							{
								ConfigurationItem = attributeName,
								ConfigurationClass = configurationClass,
                                ItemId = Guid.NewGuid()
							};
                            // Tracking starts before the value is assigned, so the change is
                            // recorded. A new entity keeps the Added state, which the branch below
                            // tests.
                            cfgValue.StartTracking();
                            cfgValue.ConfigurationValue = encode.Encode(ConfigurationItemHelpers.Value(fieldInfo, configuration));
                            
                            // New rows are added to the context. Rows read from the database have
                            // their tracked changes applied instead.
                            if (cfgValue.ChangeTracker.State == ObjectState.Added)
						    {
                                ctx.Configurations.AddObject(cfgValue);
						    }
                            else
							{
                                ctx.Configurations.ApplyChanges(cfgValue);
							}
						}
						catch (NotSupportedException e)
						{
							_log.Debug("Not supported:", e);
						}
					}

					ctx.SaveChanges();
				}
			}
			catch (Exception)
			{
				_log.ErrorFormat("Error saving configuration of type {0}.", configuration.GetType().FullName);
				throw;
			}
		}

		/// <summary>
		/// Deletes every row stored under the class name of configurationClass. SaveChanges runs
		/// only when the wrapper reports that it created the context itself. Otherwise the deletion
		/// is left to the owner of tx.
		/// </summary>
		public void DeleteConfiguration(IConfigurationClass configurationClass, IContextTransaction tx)
		{
			if (configurationClass == null)
			{
				throw new ArgumentNullException("configurationClass");
			}

			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
                string configClassName = ConfigurationClassHelpers.Class(configurationClass);
                var activityToDelete = ctx.DataContext.Configurations.Where(x => x.ConfigurationClass.Equals(configClassName));

				foreach (var cfgItem in activityToDelete)
				{
					ctx.DataContext.DeleteObject(cfgItem);
				}

				if (ctx.CreatedNew)
				{
					ctx.DataContext.SaveChanges();
				}
			}
		}

		/// <summary>
		/// Compares item names case-insensitively by upper-casing both sides, across every
		/// configuration class. SingleOrDefault throws if the same name exists in two classes.
		/// </summary>
		public Configuration GetConfigurationItem(string key, IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
                return ctx.DataContext.Configurations.Where(x => x.ConfigurationItem.ToUpper() == key.ToUpper()).SingleOrDefault();
			}
		}
		

	    /// <summary>
	    /// The edition is stored as a row with a null configuration class and this item name.
	    /// </summary>
	    private const string EditionField = "Edition";

		/// <summary>
		/// Single throws when the edition row is missing or duplicated. That exception, like any
		/// other here, is logged at info level and ProductEdition.EPS is returned. A stored null or
		/// empty value gives ProductEdition.EP; any other value goes through FromProductCode.
		/// </summary>
		public ProductEdition LoadProductEdition()
		{
			try
			{
				using (var ctx = new ZalrivoEntities(_entityConnectionString))
				{
				    var edition = ctx.Configurations.Where(i => i.ConfigurationClass == null && i.ConfigurationItem == EditionField)
                        .Select(i => i.ConfigurationValue)
                        .Single();
				    var retVal = string.IsNullOrEmpty(edition) ? ProductEdition.EP : ProductEdition.FromProductCode(edition);
				    return retVal;
				}
			}
			catch (Exception e)
			{
				_log.Info("Unable to load product edition from database. Server will act as EP", e);
				return ProductEdition.EPS;
			}
		}

		/// <summary>
		/// Inserts the edition row if none exists, otherwise overwrites the first one found. Count
		/// and First are separate queries.
		/// </summary>
		public void SaveProductEdition(string productEdition)
		{
            _log.DebugFormat("Saving new product edition ({0}) into the DB", productEdition);
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
                var query = ctx.Configurations.Where(i => i.ConfigurationClass == null && i.ConfigurationItem == EditionField);
				if (query.Count() == 0)
				{
                    // ConfigurationClass is left null, which matches the filter used by
                    // LoadProductEdition and the query above.
                    ctx.Configurations.AddObject(new Model.Configuration 
                    {
                        ConfigurationItem = EditionField,
                        ConfigurationValue = productEdition,
                        ItemId = Guid.NewGuid()
                    });
				}
				else
				{
					query.First().ConfigurationValue = productEdition;
				}

				ctx.SaveChanges();
			}
		}

		

		/// <summary>
		/// This item has no configuration class, the same as the edition row.
		/// </summary>
		const string InstalationIdField = "InstallationId";

		/// <summary>
		/// Accepts rows with a null or empty class. When several exist, the one whose value sorts
		/// highest as a string is used. With none, the text of Guid.Empty is returned. Passing txn
		/// lets SaveInstallationId read inside its own transaction.
		/// </summary>
		string LoadInstallationStringId(IContextTransaction txn = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, txn))
			{
			    var instIds = ctx.DataContext.Configurations
                    .Where(ii =>
                        string.IsNullOrEmpty(ii.ConfigurationClass)
                        && (ii.ConfigurationItem == InstalationIdField));

			    var inst = instIds
                    .OrderByDescending(ii => ii.ConfigurationValue)
                    .FirstOrDefault();

			    return inst != null ? inst.ConfigurationValue : Guid.Empty.ToString();
			}
		}

		/// <summary>
		/// Any parse failure also yields Guid.Empty, so a missing id and an unparseable one look
		/// the same to callers.
		/// </summary>
		public Guid LoadInstallationId()
		{
			try
			{
				return Guid.Parse(LoadInstallationStringId());
			}
			catch (Exception)
			{
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Writes the installation id only once. Inside one transaction it reads the current value
		/// and adds a row only if that value is Guid.Empty, so an id already set is never replaced.
		/// </summary>
		public void SaveInstallationId(Guid installationId)
		{
            using (var txn = OpenTransaction())
			{
                //Ensure inside trasaction
                var existingInstallationIdString=LoadInstallationStringId(txn);
                // A stored value that is not a Guid makes Guid.Parse throw, and that exception
                // leaves this method.
                var existingInstallationId = Guid.Parse(existingInstallationIdString);
                if ( existingInstallationId != Guid.Empty)
                {
                   // Returns before Commit, so nothing is added when an id already exists.
                   return;
                }

				txn.DataContext.Configurations.AddObject(new Model.Configuration 
				{
					ConfigurationItem = InstalationIdField,
					ConfigurationValue = installationId.ToString(),
                    ItemId = Guid.NewGuid()
				});
				txn.Commit();
			}
		}

	    private const string LastProgramVersionESql = "SELECT VALUE TOP(1) pv FROM ProgramVersions AS pv ORDER BY pv.DownloadTimestamp DESC";

		private const string LastVpsVersionESql = "SELECT VALUE TOP (1) vv FROM VpsVersions AS vv ORDER BY vv.DownloadTimestamp DESC";

		/// <summary>
		/// Shared by LoadMirrorInfo and SaveMirrorInfo. It selects a row by class and item name.
		/// </summary>
		private const string LastUpdateESql = "SELECT VALUE lu FROM Configurations AS lu WHERE lu.ConfigurationClass == @class AND lu.ConfigurationItem == @configItem";

		private const string LastVpsUpdateKey = "last.vps.update";

		private const string LastUpdateStatus = "last.update.status";

		private const string LastUpdateError = "last.update.error";

		/// <summary>
		/// The class under which all three mirror items are stored.
		/// </summary>
		private const string MirrorClass = "mirror.information";

		/// <summary>
		/// Applies each self-tracking property's changes to the context. Without tx, it saves and
		/// then resets each entity's tracker so the objects can be reused. With tx, SaveChanges is
		/// not called here, and each property is handed to tx.AcceptAllChanges.
		/// </summary>
		public void SaveProperties(NativeProperty[] properties, IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
                foreach (var nativeProperty in properties)
				{
                    ctx.DataContext.NativeProperties.ApplyChanges(nativeProperty);
				}

				if (tx == null)
				{
					ctx.DataContext.SaveChanges();
					// Trackers are reset only after SaveChanges succeeds. If saving throws, the
					// entities still hold their pending changes.
					foreach (var nativeProperty in properties)
					{
						nativeProperty.AcceptAllChanges();
					}
				}
				else
				{
					foreach (var nativeProperty in properties)
					{
						tx.AcceptAllChanges(nativeProperty);
					}
				}

			}
		}

        /// <summary>
        /// Upserts the timestamp, status and error items and writes them together in one
        /// SaveChanges. An OptimisticConcurrencyException is logged and swallowed, so nothing is
        /// saved. Other exceptions propagate.
        /// </summary>
        public void SaveLastMirrorUpdate(DateTime utcLastUpdate, int status, int error)
		{
			try
			{
				using (var context = new ZalrivoEntities(_entityConnectionString))
				{
					// The "o" format keeps the UTC kind, and LoadCurrentMirrorInfo reads it back
					// with RoundtripKind.
					SaveMirrorInfo(context, LastVpsUpdateKey, utcLastUpdate.ToString("o"));
					SaveMirrorInfo(context, LastUpdateStatus, status.ToString());
					SaveMirrorInfo(context, LastUpdateError, error.ToString());
					context.SaveChanges();
				}
			}
			catch (OptimisticConcurrencyException ex)
			{
                _log.InfoFormat("Concurrency issue, unable to save last mirror status: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Each mirror item is read and parsed on its own. A missing row, a duplicate row, or bad
		/// text falls back to the Unix epoch, FreshUpdateUnknown or Ready. Then the newest program
		/// and VPS versions are merged in.
		/// </summary>
		public MirrorInfo LoadCurrentMirrorInfo()
		{
			using (var context = new ZalrivoEntities(_entityConnectionString))
			{
				var retVal = new MirrorInfo();

				try
				{
					retVal.MirrorStateCheckUtc = DateTime.Parse(LoadMirrorInfo(context, LastVpsUpdateKey), null, System.Globalization.DateTimeStyles.RoundtripKind); ;
				}
				catch
				{
					retVal.MirrorStateCheckUtc = DateTimeUtil.UnixEpochStart;
				}

				try
				{
					retVal.MirrorError = int.Parse(LoadMirrorInfo(context, LastUpdateError));
				}
				catch
				{
					retVal.MirrorError = (int)UpdateEngineError.FreshUpdateUnknown;
				}

				try
				{
					retVal.MirrorState = int.Parse(LoadMirrorInfo(context, LastUpdateStatus));
				}
				catch (Exception)
				{
					retVal.MirrorState = (int)UpdateEngineStatus.Ready;
				}

				var programVersionQuery = new ObjectQuery<ProgramVersion>(LastProgramVersionESql, context);

				// This must run before MergeVpsVersion. It sets ProgramAndVpsTimestamp, and the
				// VPS merge only ever raises that value.
				MergeProgramVersion(retVal, programVersionQuery.SingleOrDefault());

				var vpsQuery = new ObjectQuery<VpsVersion>(LastVpsVersionESql, context);

				MergeVpsVersion(retVal, vpsQuery.SingleOrDefault());

				return retVal;
			}
		}

		/// <summary>
		/// Sets the VPS version and raises the combined timestamp if the VPS download is newer. For
		/// example, a program download at T1 and a VPS download at T2 later than T1 leave T2. A
		/// null VPS gives an empty version and leaves the timestamp unchanged.
		/// </summary>
		internal void MergeVpsVersion(MirrorInfo mi, VpsVersion vps)
		{
			if (vps == null)
			{
				mi.VpsVersion = string.Empty;
				return;
			}

			mi.VpsVersion = vps.Version;
			if (mi.ProgramAndVpsTimestamp < vps.DownloadTimestamp)
			{
				mi.ProgramAndVpsTimestamp = vps.DownloadTimestamp;
			}
		}

		/// <summary>
		/// A null program sets an empty version and the epoch timestamp, so any later VPS timestamp
		/// replaces it.
		/// </summary>
		internal void MergeProgramVersion(MirrorInfo mi, ProgramVersion prog)
		{
			if (prog == null)
			{
				mi.ProgramVersion = string.Empty;
				mi.ProgramAndVpsTimestamp = DateTimeUtil.UnixEpochStart;
				return;
			}

			mi.ProgramVersion = prog.Version;
			mi.ProgramAndVpsTimestamp = prog.DownloadTimestamp;
		}

        /// <summary>
        /// Single throws when the item is missing or duplicated. LoadCurrentMirrorInfo catches that
        /// for each item.
        /// </summary>
        private string LoadMirrorInfo(ZalrivoEntities dataContext, string lastVpsUpdateKey)
		{
			var nativeProperties = new ObjectQuery<Configuration>(LastUpdateESql, dataContext) 
			{
				Parameters = 
				{
					new ObjectParameter("class", MirrorClass),
					new ObjectParameter("configItem", lastVpsUpdateKey)
				}
			}.Single();

			return nativeProperties.ConfigurationValue;
		}

        /// <summary>
        /// Inserts or updates one mirror item in the context without saving. The caller commits all
        /// items with one SaveChanges.
        /// </summary>
        private void SaveMirrorInfo(ZalrivoEntities context, string infoKey, string infoValue)
        {
            var query = new ObjectQuery<Configuration>(LastUpdateESql, context);
            query.Parameters.Add(new ObjectParameter("class", MirrorClass));
            query.Parameters.Add(new ObjectParameter("configItem", infoKey));
            var lastUpdateProperty = query.SingleOrDefault();

            if (lastUpdateProperty == null)
            {
                lastUpdateProperty =
                    new Model.Configuration
                    {
                        ItemId = Guid.NewGuid(),
                        ConfigurationClass = MirrorClass,
                        ConfigurationItem = infoKey,
                        ConfigurationValue = infoValue
                    };

                lastUpdateProperty.StartTracking();
                context.Configurations.AddObject(lastUpdateProperty);
            }
            else
            {
                lastUpdateProperty.StartTracking();
                lastUpdateProperty.ConfigurationValue = infoValue;
            }
        }

		/// <summary>
		/// Returns only soft-deleted rows, in any scope.
		/// </summary>
		public IEnumerable<NativeProperty> GetDeletedProperties(IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				var props = ctx.DataContext.NativeProperties.Where(x => x.Deleted != null && x.Deleted == true);

				return props.ToList();
			}
		}

		/// <summary>
		/// Builds a usage snapshot from audit trails, nodes, groups, jobs, messages, configuration
		/// rows, license features and Windows performance counters. OpenTransaction gives all the
		/// reads one shared context, and LoadInstallationStringId reads through it too. Any failure
		/// other than the service counter's InvalidOperationException is logged, and an empty
		/// snapshot is returned instead.
		/// </summary>
		public StatisticsSnapshot LoadStatistics(ILicenceProvider licenceProvider)
		{
			// Day counts cover the last 24 hours. Month counts go back one calendar month from
			// now.
			var yesterday = DateTime.UtcNow.AddDays(-1.0);
			var lastMonth = DateTime.UtcNow.AddMonths(-1);

			using (var ctx = OpenTransaction())
			{
				try
				{
					var retVal = new StatisticsSnapshot();

					retVal.CustomerNumber = licenceProvider.CustomerNumber;
					// The license ids of all features are joined with ";".
					retVal.LicenceId = string.Join(";", licenceProvider.Features.Select(lpf => lpf.LicenseId));
					var lastLogin = ctx.DataContext.LoginAuditTrails.Where(lll => lll.Success == true).OrderByDescending(lll => lll.AttemptDateTime).FirstOrDefault();
					if (lastLogin != null)
					{
						retVal.LastLoginTime = lastLogin.AttemptDateTime;
					}

					// The highest value as a string is taken. If that value does not parse as an
					// int, the whole snapshot falls back to empty.
					var databaseVersion = ctx.DataContext.Configurations.Where(ldv => string.IsNullOrEmpty(ldv.ConfigurationClass) && ldv.ConfigurationItem == "database.version").OrderByDescending(ldv => ldv.ConfigurationValue).FirstOrDefault();
					if (databaseVersion != null)
					{
						retVal.DatabaseVersion = int.Parse(databaseVersion.ConfigurationValue);
					}

					retVal.ZalrivoId = LoadInstallationStringId(ctx);
					// Adds up Count only for features whose subscription is Ok, ToBeExpired,
					// RenewalPending or UpgradePending.
					retVal.TotalLicenseCount = licenceProvider.Features
                        .Where(prod => 
                            prod.FeatureSubscriptionStatus == SubscriptionStatus.Ok 
                            || prod.FeatureSubscriptionStatus == SubscriptionStatus.ToBeExpired
						    || prod.FeatureSubscriptionStatus == SubscriptionStatus.RenewalPending
						    || prod.FeatureSubscriptionStatus == SubscriptionStatus.UpgradePending).Sum(prod => prod.Count);

					// Counting distinct FullName values counts machines rather than attempts.
					retVal.ComputerLoginAttemptsDay = ctx.DataContext.ComputerAuditTrails.Where(clq => clq.AttemptDateTime >= yesterday).Select(clq => clq.FullName).Distinct().Count();
					retVal.ComputerLoginAttemptsMonth = ctx.DataContext.ComputerAuditTrails.Where(clq => clq.AttemptDateTime >= lastMonth).Select(clq => clq.FullName).Distinct().Count();

					retVal.ComputerSuccessLoginDay = ctx.DataContext.ComputerAuditTrails.Where(clq => clq.AttemptDateTime >= yesterday && clq.Success == true).Select(clq => clq.FullName).Distinct().Count();
					retVal.ComputerSuccessLoginMonth = ctx.DataContext.ComputerAuditTrails.Where(clq => clq.AttemptDateTime >= lastMonth && clq.Success == true).Select(clq => clq.FullName).Distinct().Count();

					retVal.UserLoginsDay = ctx.DataContext.LoginAuditTrails.Where(ul => ul.AttemptDateTime >= yesterday && ul.Success == true).Select(ul => ul.UserName).Distinct().Count();
					retVal.UserLoginsMonth = ctx.DataContext.LoginAuditTrails.Where(ul => ul.AttemptDateTime >= lastMonth && ul.Success == true).Select(ul => ul.UserName).Distinct().Count();

					retVal.TotalComputerCount = ctx.DataContext.Nodes.Where(tcc => tcc.Deleted == null || tcc.Deleted == false).Select(tcc => tcc.FullName).Distinct().Count();
					// No Distinct is applied here, so groups that share a name are each counted.
					retVal.NetworkGroupCount = ctx.DataContext.NodeGroups.Where(ngg => ngg.Deleted == null || ngg.Deleted == false).Select(ngg => ngg.Name).Count();
					retVal.UnmanagedGroupCount = ctx.DataContext.Nodes.Where(n => (n.Deleted == null || n.Deleted == false) && n.OwnerGroupId == NodeGroup.UnmanagedNodeGroupId).Select(n => n.FullName).Distinct().Count();

					retVal.UnreadMessageCount = ctx.DataContext.SystemMessages.Where(msg => msg.IsRead == false).Select(msg => msg.MessageId).Count();
					retVal.DefinedJobCount = ctx.DataContext.Jobs.Where(j => j.Deleted == null || j.Deleted == false).Count();
					retVal.UserDefinedJobs = ctx.DataContext.Jobs.Where(j => (j.Deleted == null 
					                                                          || j.Deleted == false)
					                                                     && !j.Name.StartsWith("@L") // toto je proto abychom nezapocitavali dynamicky vytvorene tasky pro licencni refresh a vsechny ine tasky z VPS
					                                                    ).Count();
					retVal.AdministratorLanguage = ctx.DataContext.Users.Where(a => a.UserId == User.AdminUserId).Select(a => a.LanguageCode).SingleOrDefault();

					using (var perfCounter = new PerformanceCounter("System", "System Up Time"))
					{
						// The first NextValue call primes the counter, and the second one gives
						// the value.
						perfCounter.NextValue();
						retVal.ComputerUptime = (long)perfCounter.NextValue();
					}

					// kdyz je spusteny PerformanceCounter na remote machine tak padne vyjimka InvalidOperationException
					try
					{
						// The instance name is the service's process name, and the counter is
						// opened read-only.
						using (var perfProcElapsedTimeCounter = new PerformanceCounter("Process", "Elapsed Time", "Velraren.Zalrivo.Service", true))
						{
							perfProcElapsedTimeCounter.NextValue();
							retVal.ServiceUptime = (long)perfProcElapsedTimeCounter.NextValue();
						}
					}
					catch (InvalidOperationException e)
					{
						_log.Warn("Problem reading out the process/elapsed time reader for the service. This is OK during install.", e);
					}
					return retVal;
				}
				catch (Exception e)
				{
					_log.Error("Error loading statistics.", e);

					return new StatisticsSnapshot();
				}
			}
		}

		public void ResetStatistics()
		{
            // Only writes a debug log line. No statistics are changed.
            _log.Debug("Reset statistics not implemented yet...");
		}

		public void AuditOperation(int operation)
		{
            // Only writes a debug log line. The operation is not recorded.
            _log.DebugFormat("Audit of operation {0} not implemented yet...", operation);
		}

		private const string LoadLicenseFileEsql = @"SELECT VALUE l FROM LicenseHistories AS l WHERE l.FileContentHash == @contentHash";

		private const string LoadLastLicenseFileEsql = "SELECT VALUE TOP(1) l FROM LicenseHistories AS l ORDER BY l.InsertTimestamp DESC";

		/// <summary>
		/// Finds stored license files by MD5 of the content, then confirms with a byte-by-byte
		/// compare. A matching file only gets its InsertTimestamp updated, and the method returns
		/// false. A new file is added with both timestamps set to insertTime, and the method
		/// returns true. SingleOrDefault throws if two stored files have the same content.
		/// </summary>
		public bool SaveUpdateLicenceInfo(DateTime insertTime, byte[] licenceFile)
		{
			var retVal = true;

			using (var context = new ZalrivoEntities(_entityConnectionString))
			{
				var md5 = System.Security.Cryptography.MD5.Create();

				var contentHash = md5.ComputeHash(licenceFile);

				var hash = new ObjectQuery<LicenseHistory>(LoadLicenseFileEsql, context)
				{
					Parameters =
					{
						new ObjectParameter("contentHash", contentHash)
					}
				};

				// The candidates are loaded first, and SequenceEqual runs in memory, so a hash
				// collision with different content is not treated as a match.
				var existingFileRecord = hash.ToList().Where(x => x.FileContent.SequenceEqual(licenceFile)).SingleOrDefault();
                if (existingFileRecord != null)
                {
					// If the license file already exists in the database then just update the update time
					existingFileRecord.InsertTimestamp = insertTime;
					retVal = false;
                }
                else
                {
					// The newly imported license file is not in the database yet
					context.LicenseHistories.AddObject(new LicenseHistory
                    {
                        LicenseId = Guid.NewGuid(),
                        FileContent = licenceFile,
                        FileContentHash = md5.ComputeHash(licenceFile),
                        InsertTimestamp = insertTime,
						FirstInsertTimestamp = insertTime,
                    });
                }
           
				context.SaveChanges();
				return retVal;
			}
		}



		/// <summary>
		/// Returns the newest InsertTimestamp, or the Unix epoch when no license has been stored.
		/// </summary>
		public DateTime GetLastLicenseUpdate()
		{
			using (var context = new ZalrivoEntities(_entityConnectionString))
			{
				var lastInsert = new ObjectQuery<LicenseHistory>(LoadLastLicenseFileEsql, context).SingleOrDefault();
				return lastInsert == null ? DateTimeUtil.UnixEpochStart : lastInsert.InsertTimestamp;
			}
		}

		/// <summary>
		/// Returns the earliest FirstInsertTimestamp across all license rows.
		/// </summary>
		public DateTime? GetFirstLicenseInsertionDate()
		{
			using (var context = new ZalrivoEntities(_entityConnectionString))
			{
				DateTime? firstLicenceInsert =
					context.LicenseHistories.OrderBy(l => l.FirstInsertTimestamp).Select(l => l.FirstInsertTimestamp)
						.FirstOrDefault();
				return firstLicenceInsert;
			}
		}

		/// <summary>
		/// Returns true when no license rows exist or when the newest row already has LowLicenseHit
		/// set. Otherwise it stamps that row with the current UTC time and returns false, so only
		/// the first call for a given newest row returns false. Because SaveUpdateLicenceInfo
		/// updates InsertTimestamp when a file is imported again, that row can become the newest
		/// again while keeping its earlier flag.
		/// </summary>
		public bool LowLicensePreviouslyHit()
		{
			using (var context = new ZalrivoEntities(_entityConnectionString))
			{
				var lastRecord = new ObjectQuery<LicenseHistory>(LoadLastLicenseFileEsql, context).SingleOrDefault();
				if (lastRecord == null)
				{
					return true;
				}

				// Low license should be sent only the first time is is registered during one continuous license registration
				// If we hit the low license again then the hit time will already be set
				if (lastRecord.LowLicenseHit.HasValue)
				{
					return true;
				}

				lastRecord.LowLicenseHit = DateTime.UtcNow;
				context.LicenseHistories.ApplyChanges(lastRecord);
				context.SaveChanges();

				return false;
			}
		}
	}
}
