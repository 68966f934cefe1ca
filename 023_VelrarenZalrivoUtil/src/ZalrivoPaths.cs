/*
 * Supplies fixed folders. ProgramData and its Logs subfolder sit under the common application data
 * folder, with trailing separators. ProgramFiles is the folder holding this assembly, and
 * SystemBackup is static, set once by the static constructor.
 */
using System;
using System.IO;
using System.Reflection;
using Velraren.Net.Util;

namespace Velraren.Zalrivo.Util
{
    public class ZalrivoPaths : IProductPaths
    {
        /// <summary> Program files folder of the service. </summary>
        public string ProgramFiles { get; private set; }

        public string ProgramData { get; private set; }

        public string LogsFolder { get; private set; }

        public static string SystemBackup { get; private set; }

        public ZalrivoPaths()
        {
            ProgramData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"VELRAREN Software\Administration Console\");

            LogsFolder = Path.Combine(ProgramData, @"Logs\");

            // GetExecutingAssembly returns the assembly containing this class, which may differ
            // from the process's executable.
            ProgramFiles = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        static ZalrivoPaths()
        {
            SystemBackup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"VELRAREN Software\Administration Console\Backup\");
        }
    }
}
