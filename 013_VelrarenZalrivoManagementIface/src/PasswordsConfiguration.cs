/*
 * Password policy settings registered as the "Passwords" configuration class, each public field
 * carrying a display label and a default value.
 */
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Management.Iface
{
    [ConfigurationClass("Passwords")]
    public class PasswordsConfiguration : AbstractConfiguration
    {
        [ConfigurationItem("Minimum Length")]
        public int MinLength = PasswordDefaultSettings.MinLength;

        [ConfigurationItem("Use non alpha-numeric characters")]
        public bool UseNonAlphanumeric = false;

        [ConfigurationItem("Use alpha-numeric characters")]
        public bool UseAlphanumeric = true;

        [ConfigurationItem("Allow blank password")]
        public bool AllowBlankPassword = false;
    }
}
