using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// First-start wizard state: the server fills in its defaults, the console edits them and
    /// sends them back to be applied by WizardExecutor.
    /// </summary>
    [DataContract]
    public class WizardContext
    {
        [DataMember]
        public NetworkType NetworkType { get; set; }

        /// <summary>
        /// Only Unattended and Interactive can be applied.
        /// </summary>
        [DataMember]
        public DeploymentType DeploymentType { get; set; }

        /// <summary>
        /// Read when DeploymentType is Interactive.
        /// </summary>
        [DataMember]
        public InteractiveDeploymentType InteractiveDeploymentType { get; set; }

        [DataMember]
        public string ServerAddress { get; set; }

        [DataMember]
        public int ServerPort { get; set; }

        /// <summary>
        /// Product code of the licensed edition.
        /// </summary>
        [DataMember]
        public string ProductCode { get; set; }

        /// <summary>
        /// Computers to place in the root group; every other catalog node becomes unmanaged.
        /// </summary>
        [DataMember]
        public List<Node> ManagedComputers { get; set; }

        /// <summary>
        /// Unattended deployment only; true reboots the computers after install, false or null
        /// leaves the reboot to the installer's prompt.
        /// </summary>
        [DataMember]
        public bool? RebootAfterInstall { get; set; }

        /// <summary>
        /// Credentials for unattended deployment.
        /// </summary>
        [DataMember]
        public string Domain { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Language of the deployment email.
        /// </summary>
        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public List<string> EmailRecipients { get; set; }
    }

    /// <summary>
    /// Kind of network the server stands in.
    /// </summary>
    [DataContract]
    public enum NetworkType
    {
        [EnumMember] Domain,
        [EnumMember] SingleComputer
    }

    /// <summary>
    /// How the clients get installed.
    /// </summary>
    [DataContract]
    public enum DeploymentType
    {
        [EnumMember] Recommended,
        [EnumMember] Unattended,
        [EnumMember] Interactive,
        [EnumMember] Other
    }

    /// <summary>
    /// Variant of an interactive deployment.
    /// </summary>
    [DataContract]
    public enum InteractiveDeploymentType
    {
        [EnumMember] LongTermLicensingEmailReminder
    }
}
