/*
 * Serializable data-contract record for one log file, holding its name, server location, creation
 * time and last-write time, without any checks.
 */
namespace Velraren.Zalrivo.Model
{
    using System.Runtime.Serialization;
    using System;

    [DataContract]
    public class LogFileInfo
    {
        [DataMember]
        public DateTime LastWriteTime { get; set; }

        [DataMember]
        public DateTime CreatedTime { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string ServerLocation { get; set; }
    }   
}
