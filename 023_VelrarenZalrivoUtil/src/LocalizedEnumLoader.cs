using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Collects the enums that carry LocalizationAttribute on their members (see
    /// EnumHelper.IsLocalizedEnum) from the assemblies the base loader lists.
    /// </summary>
    public class LocalizedEnumLoader : VelrarenLoaderBase
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public LocalizedEnumLoader(string searchedPath)
            : base(searchedPath)
        {
            foreach (string fileName in _fileList)
            {
                try
                {
                    _log.Debug("Searching for localized enums in " + fileName);
                    Assembly assembly = Assembly.LoadFrom(fileName);
                    AddLocalizedEnums(assembly.GetTypes());
                }
                catch (BadImageFormatException)
                {
                    // Native DLLs in the folder are not .NET images.
                    continue;
                }
                catch (FileLoadException)
                {
                    TraceLoaderWarning(fileName, "File load exception on ");
                }
                catch (ReflectionTypeLoadException re)
                {
                    // The types that did load are still searched.
                    _log.Warn("Error loading " + fileName, re);
                    AddLocalizedEnums(re.Types.Where(t => t != null));
                }
            }
        }

        private void AddLocalizedEnums(IEnumerable<Type> types)
        {
            _foundTypes.AddRange(types.Where(t => t.IsEnum && EnumHelper.IsLocalizedEnum(t)));
        }
    }
}
