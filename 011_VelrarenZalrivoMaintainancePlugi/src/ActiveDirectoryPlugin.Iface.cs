/*
 * Finds computers in Active Directory and adds the ones the computer catalog lacks as new nodes,
 * and supplies the default domain setting for the job. Execute reads the comma-separated domain
 * list through ActiveDirectoryDataAdapter and passes it to GetNodes. GetNodes runs one LDAP search
 * per domain through GetComputers and joins the results. Execute then drops computers already in
 * the catalog, adds each remaining one in its own transaction, and sends one system message with
 * the count and the names. GetDefaultProperties seeds the domain setting with the server's own
 * domain, or an empty string when there is none.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using log4net;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    [TaskDescription(
        PluginName,
        AD_PLUGIN_DESCRIPTION,
        FAMILY_NAME,
        "d4241e66-97c4-4556-a399-d5c856f5a2aa",
        PUBLISHER,
        typeof(ActiveDirectoryDiscoveryPlugin),
        "Velraren.Net.Console.MaintainancePlugin",
        "ActiveDirectoryPluginConfig",
        true)]
    public class ActiveDirectoryDiscoveryPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        #region Constants

        private const string FAMILY_NAME = "@L1006";

        private const string PluginName = "@L0744";
        private const string AD_PLUGIN_DESCRIPTION = "@L0745";
            
        private const string PUBLISHER = "@L0987";

        #endregion

        #region Logging
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Execution of the dicovery plugin.
        /// </summary>
        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _log.Debug("Executing a discovery job.");

            // Create adapter
            var dataAdapter = new ActiveDirectoryDataAdapter(job.NativeProperties);

            _log.Debug("Loading computers from active directory.");
            // An empty or missing domain setting gives an empty list here, and GetNodes then
            // searches the server's current domain instead.
            IEnumerable<ComputerRecord> computers = GetNodes(dataAdapter.Domains.ToList());

            _log.Debug("Filtering computers that are already in the DB.");
            // A computer counts as known when some catalog node's FullName equals its UniqueName,
            // ignoring case; UniqueName is the DNS host name, or the common name when no host name
            // was read. Each computer walks the whole catalog Nodes sequence once.
            var computersToCreate =
                (from computer in computers
                 let matchingNodes = from node in context.ComputerCatalog.Nodes
                                     where node.FullName.Equals(computer.UniqueName, StringComparison.OrdinalIgnoreCase)
                                     select node
                 where matchingNodes.Count() == 0
                 select computer).ToList();   // Turn into list so that we do not leave the scope of transaction

            // The count is taken before any node is added, so it includes computers whose creation
            // later fails in the loop below.
            int createdCount = computersToCreate.Count();
            _log.InfoFormat("Found {0} new node(s).", createdCount);

            StringBuilder discoverdNodesNames = new StringBuilder();
            // Puts ", " before every name except the first, so three computers give "a, b, c".
            bool isSecondPass = false;

            // Reports half progress once discovery and filtering are done and only the adds
            // remain.
            OnProgress(job.JobId, 50);

            // Add new nodes
            foreach (ComputerRecord newComputer in computersToCreate)
            {
                try
                {
                    // Each node gets its own transaction, and any exception is caught below and
                    // logged, so one failing computer does not stop the others from being added.
                    using (IContextTransaction transaction = context.DatabaseContext.OpenTransaction())
                    {
                        // Each argument falls back to the other value, so a record that has only a
                        // common name or only a host name still fills both names of the node.
                        var nodeToCreate = new Node(newComputer.Name ?? newComputer.FullName, newComputer.FullName ?? newComputer.Name)
                        {
                            IsNew = true,
                            OwnerGroupId = NodeGroup.RootNodeGroupId
                        };

                        _log.DebugFormat("Adding new node {0}", nodeToCreate.FullName);
                        context.ComputerCatalog.AddNode(nodeToCreate, transaction);

                        if (isSecondPass)
                        {
                            discoverdNodesNames.Append(", ");
                        }

                        discoverdNodesNames.Append(newComputer.Name);
                        isSecondPass = true;

                        transaction.Commit();
                    }
                }
                catch (Exception)
                {
                    _log.WarnFormat("Unable to create new node from discovered directory entry {0}", newComputer);
                }
            }

            // The message is sent even when nothing was found, with a count of 0 and an empty name
            // list.
            context.SystemMessageManager.SendMessage(true,
                "@L0943",
                "@L0944",
                "@L0942",
                SystemMessageLevel.SystemInformation,
                DateTime.UtcNow,
                new object[] { createdCount, discoverdNodesNames.ToString() });

        }

        /// <summary>
        /// Returns the records of every listed domain in list order. Duplicates are not removed, so
        /// a computer found under two domains appears twice. A null or empty list is replaced by
        /// the server's current domain.
        /// </summary>
        public IEnumerable<ComputerRecord> GetNodes(List<string> domains)
        {    
            List<ComputerRecord> computers = new List<ComputerRecord>();

            // If there is no domain specified, use all the computer domain.
            // If the computer is not part of a domain, this is going to throw
            // an exception.
            if (domains == null || domains.Count == 0)
            {
                domains = new List<string>
                {
                     System.DirectoryServices.ActiveDirectory.Domain
                        .GetCurrentDomain().Name
                };
            }

            // A domain whose search hits one of the exceptions handled in GetComputers adds
            // whatever it had collected, or nothing, and the loop goes on to the next domain.
            foreach (string domain in domains)
            {
                IEnumerable<ComputerRecord> computerRecords = GetComputers(domain);
                computers.AddRange(computerRecords);
            }

            return computers;
        }

        private static IEnumerable<ComputerRecord> GetComputers(string domain)
        {
            IList<ComputerRecord> computers = new List<ComputerRecord>();
            try
            {
                // Binds to the domain by name and asks only for computer objects. Setting PageSize
                // makes the search paged, so results beyond one server page are still returned.
                using (var entry = new System.DirectoryServices.DirectoryEntry("LDAP://" + domain))
                using (var mySearcher = new System.DirectoryServices.DirectorySearcher(entry)
                                     {
                                         Filter = "(&(objectCategory=Computer))",
                                         PageSize = 1000
                                     })
                {
                    // Only these two attributes are read, and ComputerRecord depends on both: cn
                    // becomes Name, and dNSHostName, without its trailing dot, becomes FullName.
                    mySearcher.PropertiesToLoad.Add("cn"); // puts the Common Name in collection
                    mySearcher.PropertiesToLoad.Add("dNSHostName"); // puts the DNS Host Name in collection

                    try
                    {
                        using (System.DirectoryServices.SearchResultCollection results = mySearcher.FindAll())
                            foreach (System.DirectoryServices.SearchResult result in results)
                            {
                                var computerRecord = new ComputerRecord(result.Properties);

                                // UniqueName is null only when both attributes failed to load;
                                // such entries are dropped.
                                if (computerRecord.UniqueName != null)
                                {
                                    computers.Add(computerRecord);
                                }
                            }
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        // BUG: this sometimes happens and it looks like a timeout
                        // when trying to get the search results.
                        // Silently ignore it, because the Root Domain will very
                        // likely tell the same info.
                    }


                    // Records collected before a COMException during the search are still
                    // returned.
                    return computers;
                }
            }
            catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryOperationException exDs)
            {
                // Only these two directory exceptions are absorbed, and only logged at debug
                // level; any other exception reaches GetNodes and Execute.
                ADExceptionHandler(domain, exDs);
            }
            catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException exDs)
            {
                ADExceptionHandler(domain, exDs);
            }

            return computers;
        }

        private static void ADExceptionHandler(string domain, Exception e)
        {
            _log.Debug("Computer is not joined in AD domain " + domain, e);
        }

        /// <summary>
        /// The default domain is the server's own; off a domain this becomes an empty string, which
        /// Domains turns into no domain, so GetNodes asks for the server's domain again.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            string discoveredDomains;

            try
            {
                discoveredDomains = System.DirectoryServices.ActiveDirectory.Domain
                                             .GetCurrentDomain()
                                             .Name;
            }
            catch (Exception e)
            {
                // Only the two "no domain" exceptions, and a host without Active Directory (Mono
                // elsewhere than Windows does not implement it), are absorbed; anything else still
                // fails default creation.
                if (e is System.DirectoryServices.ActiveDirectory.ActiveDirectoryOperationException ||
                    e is System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException ||
                    e is NotImplementedException)
                {
                    _log.Debug("Computer is not in AD domain.", e);
                    discoveredDomains = string.Empty;
                }
                else
                    throw;
            }

            return new List<NativeProperty>
                       {
                           new NativeProperty
                               {
                                   PropertyId = Guid.NewGuid(),
                                   PropertyPath = "avastcfg://zalrivo/catalog/AdDiscovery/DiscoveredDomains",
                                   PropertyValue = discoveredDomains
                               }
                       };
        }
    }
}
