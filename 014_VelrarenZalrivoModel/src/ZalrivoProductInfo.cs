using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Reports the program version text and the database version number; an update manifest
    /// also gives the release notes address.
    /// </summary>
    [DataContract]
    public class ZalrivoProductInfo 
    {
        [DataMember]
        public string ProgramVersion { get; set; }

        [DataMember]
        public int DatabaseVersion { get; set; }

        /// <summary>
        /// Address of the release notes, as the update manifest gives it; null when the manifest
        /// has none.
        /// </summary>
        [DataMember]
        public string ReleaseNotesAddress { get; set; }
    }
}
