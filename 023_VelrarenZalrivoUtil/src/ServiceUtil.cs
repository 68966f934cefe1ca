/*
 * Reports whether the process runs non-interactively and builds a list of service names: HTTP
 * always, plus HTTPFilter when a service of that name is installed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;

namespace Velraren.Zalrivo.Util
{
	public static class ServiceUtil
	{
		private const string HTTPFilterServiceName = "HTTPFilter";

		/// <summary>
		/// True whenever Environment.UserInteractive is false.
		/// </summary>
		public static bool RunningAsAService => !Environment.UserInteractive;

		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static string[] GetSystemServiceDependencies()
		{
			var services = System.ServiceProcess.ServiceController.GetServices();
			_log.DebugFormat("Installed services:\n {0}", string.Join(Environment.NewLine, services.Select( x => x.ServiceName)));

			var deps = new List<string> { "HTTP" };
			// The match ignores case, so an installed "httpfilter" still adds the name in the
			// casing "HTTPFilter".
			if (services.Any(x => x.ServiceName.Equals(HTTPFilterServiceName, StringComparison.InvariantCultureIgnoreCase)))
			{
				deps.Add(HTTPFilterServiceName);
			}
			return deps.ToArray();
		}

	}
}
