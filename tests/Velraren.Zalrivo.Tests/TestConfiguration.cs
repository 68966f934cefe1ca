using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Runtime.CompilerServices;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// Reads the providers that app.config registers before any test runs. On Mono, the first use
    /// of System.Web (HttpUtility) swaps the process's configuration for the web one, which no
    /// longer sees app.config; the registrations read before that are kept.
    /// </summary>
    internal static class TestConfiguration
    {
        [ModuleInitializer]
        internal static void ReadProviders()
        {
            DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0");
            System.Data.Entity.DbConfiguration.DependencyResolver.GetService<DbProviderServices>("System.Data.SqlServerCe.4.0");
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
