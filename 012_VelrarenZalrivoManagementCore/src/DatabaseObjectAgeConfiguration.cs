/*
 * Declares two configurable age limits, each defaulting to 15, grouped under a database object
 * lifetime configuration class.
 */
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Management.Core
{
    [ConfigurationClass("Database object lifetime")]
    public class DatabaseObjectAgeConfiguration : AbstractConfiguration
    {
        [ConfigurationItem("Max. message age")]
        public int MaxMessageAge = 15;

        [ConfigurationItem("Max. read message age")]
        public int MaxReadMessageAge = 15;
    }
}
