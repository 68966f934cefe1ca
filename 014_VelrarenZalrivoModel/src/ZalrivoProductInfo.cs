using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Reports the program version text and the database version number.
    /// </summary>
    [DataContract]
    public class ZalrivoProductInfo 
    {
        [DataMember]
        public string ProgramVersion { get; set; }

        [DataMember]
        public int DatabaseVersion { get; set; }
    }
}
