using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Reflection;

namespace Velraren.Zalrivo.Util
{
    public static class ServiceUtil
    {
        private const string HTTPFilterServiceName = "HTTPFilter";

        public static bool RunningAsAService => !Environment.UserInteractive;

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string[] GetSystemServiceDependencies()
        {
            var services = ServiceController.GetServices();
            // Dumps the names of all installed services at debug level before choosing
            // dependencies.
            _log.DebugFormat("Installed services:\n {0}", string.Join(Environment.NewLine, services.Select(x => x.ServiceName)));

            // HTTP is always returned. HTTPFilter is added only when installed, so the array has
            // one or two entries.
            var deps = new List<string> {"HTTP"};
            if (services.Any(x => x.ServiceName.Equals(HTTPFilterServiceName, StringComparison.InvariantCultureIgnoreCase)))
            {
                deps.Add(HTTPFilterServiceName);
            }
            return deps.ToArray();
        }

    }
}
