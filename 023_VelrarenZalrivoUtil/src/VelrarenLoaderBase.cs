using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;

namespace Velraren.Zalrivo.Util
{
	/// <summary>
	/// VelrarenLoaderBase provides basic functionality for finding type matching 
	/// some criteria in an AVSP plugin.
	/// </summary>
	public abstract class VelrarenLoaderBase
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		#region consts
		protected const string ExeExtension = ".exe";
		protected const string DllExtension = ".dll";
		protected const string AssemblySystem = "system.";
		#endregion consts

		protected readonly List<string> _fileList;
		protected readonly List<Type> _foundTypes;

		/// <summary>
		/// Collects .exe and .dll files, extension compared case-insensitively, from the top level
		/// of the directory only; subdirectories are not searched.
		/// </summary>
		protected VelrarenLoaderBase(string searchedPath)
		{
			_log.Debug("Building file list.");
			_fileList = new List<string>();
			_foundTypes = new List<Type>();

			// Null means the directory holding this assembly. A path that is not a directory but
			// whose parent exists, such as a file path, falls back to that parent.
			string path = searchedPath ?? Path.GetDirectoryName(Assembly.GetAssembly(typeof(VelrarenLoaderBase)).Location);
			if (!Directory.Exists(path) && searchedPath != null && Directory.Exists(Path.GetDirectoryName(searchedPath)))
			{
				path = Path.GetDirectoryName(searchedPath);
			}

            foreach (string file in Directory.GetFiles(path))
            {
                var extension = Path.GetExtension(file).ToLower();
				if ((extension == ExeExtension) || (extension == DllExtension))
				{
					_fileList.Add(file);
				}
			}
		}

		/// <summary>
		/// If the received file is an assembly another than AVSP plugin (assemblies in system). an
		/// unmatched plugin warning is displayed.
		/// </summary>
		/// <param name="file">file path</param>
        protected static void TraceLoaderWarning(string file, string message)
        {
		    // Non-assembly files and names starting with "system." get no warning. The message is
		    // prefixed directly to the path, so it needs its own trailing separator.
		    string fileLower = file.ToLower();
            string extension = Path.GetExtension(fileLower);

            if ((extension == DllExtension) || (extension == ExeExtension))
            {
                if (!Path.GetFileName(fileLower).StartsWith(AssemblySystem))
                {
                    _log.Warn(message + file);
                }
            }
		}

		public Type[] MatchingTypes
		{
			get { return _foundTypes.ToArray(); }
		}
	}
}
