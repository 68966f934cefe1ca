using System;
using log4net;
using Velraren.Zalrivo.Util;
using System.DirectoryServices;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    /// <summary>
    /// Stores information about single computer.
    /// </summary>
    public class ComputerRecord
    {
        #region Constants

        protected static ILog _log = LogManager.GetLogger(typeof(ComputerRecord));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets computer name (may not be unique)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets computer full name (should be unique)
        /// </summary>
        public string FullName { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Reads cn and dNSHostName. If cn is missing, nothing is set; if only dNSHostName is
        /// missing, Name stays set and FullName stays null.
        /// </summary>
        public ComputerRecord(ResultPropertyCollection properties)
        {
            // Name (cn field) and Full Name (dNSHostName field) initialization
            try
            {
                Name = (string)properties["cn"][0];
                // A trailing dot is stripped so that the fully qualified name compares equal to
                // the stored node names.
                FullName = ((string)properties["dNSHostName"][0]).RemoveSuffix(".");
            }
            catch (ArgumentOutOfRangeException e)
            {
                _log.WarnFormat("Unable to load property {0}",
                                e.ParamName);
                _log.DebugFormat("Output values (FullName: {0}, Name {1})", FullName, Name);
            }
        }

        #endregion

        /// <summary>
        /// Unique name. 
        /// Contains the Full Name if it was specified. Contains Name otherwise.
        /// </summary>
        public string UniqueName
        {
            get { return FullName ?? Name; }
        }

        public override string ToString()
        {
            return FullName ?? Name ?? "Empty computer record";
        }
    }

}
