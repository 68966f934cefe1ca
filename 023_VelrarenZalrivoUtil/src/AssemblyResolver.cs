/*
 * Answers AppDomain assembly-resolve requests by returning an assembly already loaded in the
 * current domain whose full name matches the requested name exactly. TryInitialize creates one
 * shared instance under a lock and subscribes its handler, while StopResolving or Dispose removes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using log4net;


namespace Velraren.Zalrivo.Util
{
    public class AssemblyResolver : IDisposable
    {
        private static readonly object _syncRoot = new object();
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static AssemblyResolver _instance;

        /// <summary>
        /// Snapshot of loaded assemblies keyed by full name, built on the first resolve request.
        /// Assemblies loaded later are not added, and two loaded assemblies with the same full name
        /// make ToDictionary throw.
        /// </summary>
        private readonly Lazy<IDictionary<string, Assembly>> _lazyAssembliesLookup = new Lazy<IDictionary<string, Assembly>>(() => AppDomain.CurrentDomain.GetAssemblies().ToDictionary(x => x.GetName().FullName));

        public static void TryInitialize()
        {
            lock (_syncRoot)
            {
                if (_instance == null)
                {
                    _instance = new AssemblyResolver();
                }

                _instance.StartResolving();
            }
        }

        private Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            var lookup = _lazyAssembliesLookup.Value;

            if (lookup.ContainsKey(args.Name))
            {
                _log.DebugFormat("Assembly {0} found by lookup.", args.Name);
                return lookup[args.Name];
            }

            return null;
        }

        public void Dispose()
        {
            this.StopResolving();
        }

        public void StartResolving()
        {
            AppDomain.CurrentDomain.AssemblyResolve += this.ResolveAssembly;
        }

        public void StopResolving()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= this.ResolveAssembly;
        }
    }
}
