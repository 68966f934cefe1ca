/*
 * Finds concrete classes implementing T in the files listed by the loader base class, and creates
 * instances of them by name. The constructor loads each file as an assembly and skips those whose
 * simple name is excluded. It adds every non-abstract class that implements T, directly or through
 * its base class, to the shared _foundTypes list. Errors are handled per file, so one unreadable
 * file does not stop the scan. CreatePluginInstance then resolves a name to exactly one found type
 * and tries its constructors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable 1591
namespace Velraren.Zalrivo.Util
{
    public class PluginLoader<T>: VelrarenLoaderBase where T: class
    {
        readonly ISet<string> _excludedAssemblies;
        
        public PluginLoader(string searchedPath)
            : this(searchedPath, null)
        {   
        }
            
        public PluginLoader(string searchedPath, ISet<string> excludedAssemblies)
            :base(searchedPath)
        {
            _log.Debug("Creating plugin loader for type " + typeof(T).Name);
            _excludedAssemblies = excludedAssemblies ?? new HashSet<string>();

            foreach (string fileName in _fileList)
            {
                try
                {
                    _log.Debug("Loading " + fileName);
                    Assembly assembly = Assembly.LoadFrom(fileName);

                    // Exclusion compares the simple name, such as "Foo.Export", rather than the
                    // full display name. It happens after LoadFrom, so an excluded assembly is
                    // still loaded. With no set given, the empty default set excludes nothing.
                    if (_excludedAssemblies.Contains(assembly.GetName().Name))
                    {
                        _log.DebugFormat("Excluding assembly {0}", assembly.FullName);
                        continue;
                    }
                    
                    IEnumerable<Type> implementingTypes = assembly.GetTypes().Where(o => o.IsClass && !o.IsAbstract
                                                                        &&
                                                                        (o.GetInterfaces().Contains(typeof (T)) ||
                                                                         (o.BaseType.GetInterfaces().Contains(
                                                                             typeof (T)))));

                    if (implementingTypes.Count() > 0)
                    {
                        foreach (Type pluginType in implementingTypes)
                        {
                            _log.Debug("Found interface implementation in " + pluginType.Name + ", file " + fileName);
                            _foundTypes.Add(pluginType);
                        }
                    }
                }
                // when there is a reference to an unknown type - e.g. inner class in DynapiPlugin
                catch (NullReferenceException)
                {
                }
                catch (FileLoadException)
                {
                    TraceLoaderWarning(fileName, "File load exception on ");
                }
                
                catch (BadImageFormatException)
                {
                    // Bad image errors are not reported for files whose lower-cased names start
                    // with "anc", "tanc" or AssemblySystem; any other such file gets a loader
                    // warning.
                    string file = Path.GetFileName(fileName).ToLower();
                    if (!(file.StartsWith("anc") || file.StartsWith("tanc") || file.StartsWith(AssemblySystem)))
                    {
                        VelrarenLoaderBase.TraceLoaderWarning(fileName, "Bad image format exception on file ");
                    }
                }
                catch (ReflectionTypeLoadException re)
                {
                    // One type that fails to load drops the whole assembly. The outer entry is a
                    // warning, and each loader exception is logged at debug level.
                    _log.Warn("Error loading " + fileName, re);
                    foreach (Exception e in re.LoaderExceptions)
                        _log.Debug("Loader exception: ", e);
                }
                catch(Exception ex)
                {
                    _log.Debug("Error loading assembly " + fileName, ex);
                }
            }
        }

        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("Velraren.Zalrivo.Util.PluginLoader");

        /// <summary>
        /// Looks first for an exact full or simple name match, and only when none exists falls back
        /// to full names containing the text. With found types A.PdfExport and A.PdfImport,
        /// "PdfExport" resolves to one, while "Pdf" matches both and fails as ambiguous.
        /// </summary>
        public virtual T CreatePluginInstance(string implementingTypeName, object[] ctorParameters)
        {
            // get the type
            var res = _foundTypes.Where(t => t.FullName == implementingTypeName || t.Name == implementingTypeName);
            if (!res.Any())
                res = _foundTypes.Where(t => t.FullName.Contains(implementingTypeName));

            try
            {
                if (res.Count() == 0)
                {
                    throw new Exception(implementingTypeName + " is unknown", null);
                }

                if (res.Count() > 1)
                {
                    throw new Exception(implementingTypeName + " is ambigous", null);
                }
            }
            catch (Exception e)
            {
                // Both the unknown and the ambiguous case reach the caller as a
                // TypeInitializationException carrying the name and the inner message.
                throw new TypeInitializationException(implementingTypeName, e);
            }
            return CreatePluginInstance(res.First(), ctorParameters);
        }

        public virtual T CreatePluginInstance(Type implementingType, object[] ctorParameters)
        {
            // Constructors are chosen by parameter count alone, and a null ctorParameters selects
            // the parameterless ones.
            var ctors = implementingType.GetConstructors().Where(i => i.GetParameters().Length == (ctorParameters == null ? 0 : ctorParameters.Length));  
            foreach (var ctor in ctors)
            {
                try
                {
                    // A constructor whose parameter types do not fit or whose body throws is
                    // logged, and the next candidate is tried. The as cast yields null if the
                    // object is not a T.
                    return ctor.Invoke(ctorParameters) as T;
                }
                catch (Exception ex)
                {
                    _log.DebugFormat("Error while invoking ctor for {0} with {1} parameters, error: {2}",
                        implementingType.Name, ctor.GetParameters().Length, ex.Message);
                }
            }

            _log.Error("Proper constructor not found for " + implementingType.Name);
          
            // Returns null when no constructor succeeded, and the caller gets no exception in that
            // case.
            return default(T);
        }
    }
}
#pragma warning restore 1591
