/*
 * Loads a native library by full path from an x86 or x64 folder next to this assembly, chosen by
 * the process's pointer size. Failure to load is raised as a Win32Exception.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web.UI;

namespace Velraren.Zalrivo.Util
{
    public class UnmanagedLoader
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibrary(string librayName);

        public static void LoadVelrarenDll(string velrarenDllName)
        {
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Guarantees a trailing separator so the string concatenation below forms a valid
            // path.
            if (!assemblyFolder.EndsWith(String.Empty + Path.DirectorySeparatorChar))
            {
                assemblyFolder += Path.DirectorySeparatorChar;
            }

            // IntPtr.Size is 4 in a 32-bit process. Only the file-name part of the argument is
            // kept, so any directory in it is dropped.
            var dllFullPath = IntPtr.Size == 4 ? 
                assemblyFolder + "x86" + Path.DirectorySeparatorChar + Path.GetFileName(velrarenDllName) :
                assemblyFolder + "x64" + Path.DirectorySeparatorChar + Path.GetFileName(velrarenDllName);

            var dllHandle = LoadLibrary(dllFullPath);
            // A zero handle means failure; the error code is available because the import sets
            // SetLastError.
            if (dllHandle == IntPtr.Zero) throw new Win32Exception(Marshal.GetLastWin32Error(), "Could not load " + velrarenDllName + " (" + dllFullPath + ")");
        }
    }
}
