using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// One WCF service of the program, as ConfigTemplate writes it.
    /// </summary>
    public class ServiceConfigItem
    {
        public ServiceConfigItem(string serviceName, string contractName, bool includeExceptionDetailInFaults, bool publishMetadata)
        {
            ServiceName = serviceName;
            ContractName = contractName;
            IncludeExceptionDetailInFaults = includeExceptionDetailInFaults;
            PublishMetadata = publishMetadata;
        }

        public string ServiceName { get; private set; }
        public string ContractName { get; private set; }
        public bool IncludeExceptionDetailInFaults { get; private set; }
        public bool PublishMetadata { get; private set; }
    }

    /// <summary>
    /// The program's configuration file: the program's own app.config, with its WCF section written
    /// for the given services. Each service has one endpoint on the base address (net.tcp, no
    /// security) and a behavior of its own name.
    /// </summary>
    public class ConfigTemplate
    {
        public IList<ServiceConfigItem> Configurations { get; set; }

        public string TransformText()
        {
            XDocument config;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Velraren.Zalrivo.Service.app.config"))
            {
                config = XDocument.Load(stream);
            }

            var bindings = config.Root.Element("system.serviceModel").Element("bindings");
            config.Root.Element("system.serviceModel").ReplaceNodes(
                bindings,
                new XElement("services", Configurations.Select(c =>
                    new XElement("service", new XAttribute("name", c.ServiceName), new XAttribute("behaviorConfiguration", c.ServiceName),
                        new XElement("endpoint", new XAttribute("address", ""), new XAttribute("binding", "netTcpBinding"),
                            new XAttribute("bindingConfiguration", "Unsecured"), new XAttribute("contract", c.ContractName))))),
                new XElement("behaviors", new XElement("serviceBehaviors", Configurations.Select(c =>
                    new XElement("behavior", new XAttribute("name", c.ServiceName),
                        new XElement("serviceDebug", new XAttribute("includeExceptionDetailInFaults", c.IncludeExceptionDetailInFaults)),
                        c.PublishMetadata ? new XElement("serviceMetadata") : null)))));
            return config.Declaration + "\r\n" + config;
        }
    }
}
