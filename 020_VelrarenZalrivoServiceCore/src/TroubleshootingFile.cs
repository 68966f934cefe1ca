using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// A generated troubleshooting package, sent to the console that asked for it.
    /// </summary>
    [DataContract]
    public class TroubleshootingFile
    {
        /// <summary>
        /// File name only; the package lies in the reports directory, like a ReportFile.
        /// </summary>
        [DataMember]
        public string FilePath { get; set; }
    }
}
