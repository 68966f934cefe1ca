using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Performs installation of all tasks as defined in the assembly location.
    /// </summary>
    public class TaskInstaller : VelrarenLoaderBase
    {
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps each task type to its description attribute. Types without one are left out, so
        /// lookups for them return null.
        /// </summary>
        private readonly Dictionary<Type, TaskDescriptionAttribute> _installerData;

        private readonly IZalrivoDatabase _database;

        /// <summary>
        /// Create a task installer for instances of ITask class that exist in given location.
        /// </summary>
        /// <param name="searchedPath">Where to search for the assemblies containing the tasks.</param>
        public TaskInstaller(string searchedPath) : base(searchedPath)
        {
            // _fileList and _foundTypes come from VelrarenLoaderBase; the types collected here
            // back MatchingTypes.
            foreach (string assemblyFile in _fileList)
            {
                try
                {
                    _log.Debug( "Searching for " + assemblyFile );
                    // LoadFrom keeps the assembly loaded in the process for its whole lifetime.
                    var assembly = Assembly.LoadFrom( assemblyFile );
                    IEnumerable<Type> matchingTypes = assembly.GetTypes().Where( t => t.IsTaskDescription() );
                    _foundTypes.AddRange( matchingTypes );
                }
                catch( BadImageFormatException )
                {
                    // This may happen when we come across an Interop assembly. It can be safely ignored.
                    continue;
                }
                catch (ReflectionTypeLoadException)
                {
                    // This may happen when we tries to load a module we cannot initialize (one of the dependecies missing). We cannot do about. WAT!
                    continue;
                }
            }

            if (MatchingTypes.Length == 0)
            {
                _log.Warn("No tasks found, the application will not be able to schedule any jobs.");
            }

            _installerData = new Dictionary<Type, TaskDescriptionAttribute>();

            foreach (Type type in MatchingTypes)
            {
                TaskDescriptionAttribute installData = null;

                try
                {
                    // First() throws InvalidOperationException when the attribute is missing,
                    // which the catch below relies on.
                    installData = type.GetCustomAttributes(typeof(TaskDescriptionAttribute), false).First() as TaskDescriptionAttribute;
                }
                catch (InvalidOperationException)
                {
                    _log.Error("The task implemented by type " + type.Name + " does not provide any installer data.");
                    continue;
                }

                _installerData.Add(type, installData);
            }
        }

        /// <summary>
        /// Create a task installer for instances of ITask class that exist in given location using given database accessor.
        /// </summary>
        /// <param name="database">Database access to be used.</param>
        /// <param name="location">Where to search for the assemblies containing the tasks.</param>
        public TaskInstaller(IZalrivoDatabase database, string location) : this(location)
        {
            // Without this constructor _database stays null and Install fails on its first task,
            // which is logged per type.
            _database = database;
        }

        /// <summary>
        /// Return an attribute containing installation data of given task type or NULL.
        /// </summary>
        /// <param name="queriedType">Type to return installer data for.</param>
        /// <returns>Installer data.</returns>
        public TaskDescriptionAttribute GetTypeInstallData(Type queriedType)
        {
            try
            {
                // The indexer throws for unknown types; any failure is turned into null.
                return _installerData[queriedType];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Install all tasks as defined in the assembly location provided and store them in the database.
        /// </summary>
        public void Install()
        {
            try
            {
                _log.InfoFormat("Looking for tasks (plugins) and installing. {0} will be installed.", MatchingTypes.Length);

                foreach (Type type in MatchingTypes)
                {
                    var descriptionAttribute = GetTypeInstallData(type);

                    if (descriptionAttribute != null)
                    {
                        // the code has been found, type is marked

                        // install single task
                        try
                        {
                            if (_log.IsInfoEnabled)
                            {
                                _log.InfoFormat("Installing task: {0}-{1}",
                                    descriptionAttribute.FamilyName.TryLocalizeInvariant(),
                                    descriptionAttribute.Name.TryLocalizeInvariant());
                            }

                            // Reuses the stored row by Id, so reinstalling updates the row instead
                            // of duplicating it.
                            TaskType newTaskType = FindOrCreateTaskType(descriptionAttribute.Id);

                            newTaskType.Family = descriptionAttribute.FamilyName;
                            newTaskType.Name = descriptionAttribute.Name;
                            newTaskType.Publisher = descriptionAttribute.Publisher;
                            newTaskType.Description = descriptionAttribute.Description;
                            newTaskType.DefiningAssembly = descriptionAttribute.DefiningAssembly;
                            newTaskType.DefiningType = descriptionAttribute.DefiningType;
                            newTaskType.FrontendAssembly = descriptionAttribute.FrontEndAssembly;
                            newTaskType.FrontendType = descriptionAttribute.FrontEndType;
                            newTaskType.ServerSide = descriptionAttribute.ServerSide;
                            newTaskType.IsTargeted = descriptionAttribute.IsTargeted;
                            newTaskType.Stoppable = descriptionAttribute.Stoppable;
                            // if icon path isn't set, leave it to be what it is
                            if ( !String.IsNullOrEmpty( descriptionAttribute.IconPath ) )
                                newTaskType.IconPath = descriptionAttribute.IconPath;

                            newTaskType.SystemTask = descriptionAttribute.InternalSystem;

                            // Needs a public parameterless constructor; if it throws, this task is
                            // logged and skipped.
                            var defPropProvider = Activator.CreateInstance( type ) as IDefaultTaskPropertiesProvider;

                            if (defPropProvider != null)
                            {
                                _log.Debug(descriptionAttribute.Name + " task has default properties.");

                                foreach (NativeProperty property in defPropProvider.GetDefaultProperties())
                                {
                                    // SingleOrDefault throws if two stored properties share a
                                    // path, which makes this task fail.
                                    NativeProperty dbProperty = newTaskType.NativeProperties.Where(p => p.PropertyPath == property.PropertyPath).SingleOrDefault();

                                    if (dbProperty == null)
                                    {
                                        newTaskType.NativeProperties.Add(property);
                                    }
                                    else
                                    {
                                        // Only the value of an existing property is overwritten;
                                        // its other fields are kept.
                                        dbProperty.PropertyValue = property.PropertyValue;
                                    }
                                }
                            }

                            _database.SchedulerDatabase.UpdateTaskType(newTaskType);
                        }
                        catch (Exception e)
                        {
                            // One failing task does not stop installation of the others.
                            _log.Error("Error while installing plugin type " + type.Name, e );
                        }
                    }
                }
                _log.Debug( "Tasks should now be saved in the database." );
            }
            catch (Exception e)
            {
                _log.Error( "Error installing plugins!", e );
            }
        }

        private TaskType FindOrCreateTaskType(Guid taskTypeId)
        {
            TaskType newTaskType = _database.SchedulerDatabase.LoadTaskTypeById(taskTypeId);

            if (newTaskType == null)
            {
                newTaskType = new TaskType { Id = taskTypeId };
            }
            return newTaskType;
        }

    }
}
