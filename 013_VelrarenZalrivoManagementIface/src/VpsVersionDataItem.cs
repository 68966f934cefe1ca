/*
 * Serializable summary of a VPS version, its age and node count, built from one SqlDataReader row
 * by CreateFromRow. The reader must already sit on a row with version, download_timestamp and
 * node_count columns.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.Serialization;
using log4net;

#pragma warning disable 1591
namespace Velraren.Zalrivo.Management.Iface
{
    [DataContract]
    public class VpsVersionDataItem
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        [DataMember]
        public String Version { get; set; }
        [DataMember]
        public TimeSpan Age { get; set; }
        [DataMember]
        public int Count { get; set; }

        public static VpsVersionDataItem CreateFromRow(SqlDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            // A missing column or a value of another type, such as DBNull, throws inside this
            // block, is logged, and turns into a null result.
            try
            {
                // Age is DateTime.UtcNow minus download_timestamp at the moment of the call.
                return new VpsVersionDataItem()
                {
                    Version = (String) reader["version"],
                    Age = (DateTime.UtcNow - (DateTime) reader["download_timestamp"]),
                    Count = (int) reader["node_count"]
                };
            }
            catch (Exception e)
            {
                _log.Error("Error while creating VpsVersionDataItem.", e);
                return null;
            }
        }
    }
}
