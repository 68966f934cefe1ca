#pragma warning disable 1591
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// The tables are filled by static field initializers before the type is first used.
    /// List&lt;string&gt;.Contains on the ignored identifiers compares ordinally and
    /// case-sensitively, so an identifier differing only in case is not found there. The mandatory
    /// default is stored as the string "0", not a number.
    /// </summary>
    public static class PropertyAdapterBase
    {
        /// <summary>
        /// This setting will be added to the composited dictionary in the SetCompositeDictionary method.
        /// </summary>
        public const string CommonProviderSettingIdentifier = "***ProviderINI***";
        
        /// <summary>
        /// These properties are those upgraded in code and shall not be processed by permanent property upgrade.
        /// we cannot use the entry label to map as it must be constant forever
        /// </summary>
        public static List<string> ForcefullyIgnoredProperties = new List<string>()
                                                                     {
                                                                         "avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarLeft",
                                                                         "avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarPosition",
                                                                         "avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarRowIndex",
                                                                         "avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarTop",
                                                                         "avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarVisibility",
                                                                         "avastcfg://velraren5/Common/ConnectorGUID",
                                                                         "avastcfg://velraren5/Common/InstallTime",
                                                                         "avastcfg://velraren5/Common/ZALRIVOLastContact",
                                                                         "avastcfg://velraren5/Common/ZALRIVOServerName",
                                                                         "avastcfg://velraren5/Common/ZALRIVOServerPort",
                                                                         // this setting is determined on the client
                                                                         "avastcfg://velraren5/Languages/Engine",

                                                                     };

        /// <summary>
        /// Each key maps to exactly one value, compared case-sensitively by the default comparer. A
        /// key repeated in this initializer would throw ArgumentException during type
        /// initialization. That would surface as a TypeInitializationException on any first use of
        /// PropertyAdapterBase, so new entries need unique keys.
        /// </summary>
        public static Dictionary<string, string> LocalizedEntries = new Dictionary<string, string>()
                                                                         {
                                                                             {"@L0661", "*@1000"},                                                                             
                                                                             {"@L0662", "*@1001"},                                                                             
                                                                             {"@L0665", "*@1002"},                                                                             
                                                                             {"@L0666", "*@1003"},                                                                             
                                                                             {"@L0667", "*@1004"},                                                                             
                                                                             {"@L0668", "*@1005"},                                                                             
                                                                             {"@L0669", "*@1006"},                                                                             
                                                                             {"@L0670", "*@1007"},                                                                             
                                                                         };

        /// <summary>
        /// List of mandatory properties for all profiles. They shall be added unless present.
        /// </summary>
        public static IDictionary<string, string> MandatoryProperties = new Dictionary<string, string>
                                                                            {
                                                                                {
                                                                                    "avastcfg://velraren5/Common/ShowChrome",
                                                                                    "0"
                                                                                }
                                                                            };
    }
}
#pragma warning restore 1591
