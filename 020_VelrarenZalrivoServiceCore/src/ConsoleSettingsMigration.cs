/*
 * Serialises the licence customer, the active node groups, their nodes with operating system
 * details and their stored properties into one XML string built by concatenation. ExportXml loads
 * the operating system list once into a lookup by id and writes the customer element. It then
 * writes one group element per active group, each nesting an element per node and, for every group
 * but the unmanaged one, a sorted property list. Names, descriptions and property text pass
 * through Escape before going into attributes or element content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using System.Security;
using OperatingSystem = Velraren.Zalrivo.Model.OperatingSystem;

namespace Velraren.Zalrivo.Service.Core
{
    public class ConsoleSettingsMigration
    {
        private readonly ILicenceProvider _licenceProvider;
        private readonly IZalrivoDatabase _database;

        public ConsoleSettingsMigration(IZalrivoDatabase database, ILicenceProvider licenceProvider)
        {
            _database = database;
            _licenceProvider = licenceProvider;
        }

        public bool IsCustomerKnown()
        {
            // True only when the customer number is neither null nor empty.
            return !string.IsNullOrEmpty(_licenceProvider.CustomerNumber);
        }

        public string ExportXml()
        {
            // Built once per export and passed down so each node's OS can be found by id without
            // reloading the list; ToDictionary throws if two operating systems share an OsId.
            Dictionary<Guid, OperatingSystem> operatingSystemsLookup = _database.ComputerCatalogDatabase.OperatingSystemList.ToDictionary(x => x.OsId, x => x);
            return
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Zalrivo>" +
                    GetCustomerNode() +
                    string.Join("", 
                        _database.ComputerCatalogDatabase.GetActiveGroupsWithShields()
                                                         .Select(x => GetNodeGroupNode(x, operatingSystemsLookup))
                                                         .ToArray()) + 
                "</Zalrivo>";
        }

        private string GetNodeGroupNode(NodeGroup group, Dictionary<Guid, OperatingSystem> operatingSystemsLookup)
        {
            // isUnmanaged and isDefault are comparisons against the two fixed ids on NodeGroup,
            // written as True or False by bool's ToString.
            string result =
                "<EngGroup name=\"" + Escape(group.Name.TryLocalizeInvariant()) +
                "\" description=\"" + Escape(group.GroupDescription.TryLocalizeInvariant()) +
                "\" isSystem=\"" + group.System +
                "\" isUnmanaged=\"" + (group.NodeGroupId == NodeGroup.UnmanagedNodeGroupId) +
                "\" isDefault=\"" + (group.NodeGroupId == NodeGroup.RootNodeGroupId) +
                "\">" +
                    string.Join("",
                                _database.ComputerCatalogDatabase.GetNodesByGroup(group.NodeGroupId)
                                                                 .Select(x => GetEngineNode(x, operatingSystemsLookup))
                                                                 .ToArray()) +
                    GetPropertiesNode(group) +
                "</EngGroup>";

            return result;
        }

        private string GetPropertiesNode(NodeGroup group)
        {
            // The unmanaged group gets no Properties element at all, not an empty one.
            if (group.NodeGroupId == NodeGroup.UnmanagedNodeGroupId)
                return string.Empty;

            return "<Properties>" +
                    string.Join("", _database.ConfigurationDatabase
                                                      .GetNativePropertiesForNodeGroup(group.NodeGroupId)
                                                      .OrderBy(x => x.PropertyPath)
                                                      .Select(x => GetPropertyNode(x))
                                                      .ToArray())
                    + "</Properties>";
        }

        private string GetCustomerNode()
        {
            string licId = "";
            // licid stays empty when Features is null or has no items; otherwise it is the first
            // feature's LicenseId.
            if (_licenceProvider.Features != null && _licenceProvider.Features.Any()) 
                licId = _licenceProvider.Features.FirstOrDefault().LicenseId.ToString();

            return "<Customer no=\"" + _licenceProvider.CustomerNumber + "\" licid=\"" + licId + "\" />";
        }

        private static string Escape(string str)
        {
            // A null result is written as nothing by string concatenation, so a null name becomes
            // an empty attribute value.
            if (str == null)
                return null;

            // SecurityElement.Escape turns &, <, >, quote and apostrophe into entities so a value
            // cannot end its attribute or element early; removing Environment.NewLine keeps
            // multi-line text on one line.
            return SecurityElement.Escape(str).Replace(Environment.NewLine, "");
        }

        private static string GetPropertyNode(NativeProperty property)
        {
            return "<Property key=\"" + Escape(property.PropertyPath) + "\">" + Escape(property.PropertyValue) + "</Property>";
        }

        string GetEngineNode(Node node, Dictionary<Guid, OperatingSystem> operatingSystemsLookup)
        {
            string osParams = "";
            // Nodes whose OS id is not in the lookup are written without any os attributes.
            if (operatingSystemsLookup.ContainsKey(node.OperatingSystemId))
            {
                OperatingSystem os = operatingSystemsLookup[node.OperatingSystemId];
                osParams =
                    "osVersion=\"" + Escape(os.VersionNumber.TryLocalizeInvariant()) +
                    "\" osName=\"" + Escape(os.Name.TryLocalizeInvariant()) +
                    "\" osProductType=\"" + os.ProductType +
                    "\" osServicePack=\"" + os.ServicePack + "\"";
            }

            return
                "<Engine label=\"" + Escape(node.Name) +
                "\" connectorGUID=\"" + node.NodeId +
                "\" fullname=\"" + Escape(node.FullName) +
                            "\" " + osParams + " />";
        }
    }
}
