namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Defines constants used to define default settings of password strength.
    /// </summary>
    public static class PasswordDefaultSettings
    {
        /// <summary>
        /// Defines password minimal length.
        /// </summary>
        public const int MinLength = 6;
        /// <summary>
        /// Defines if password has to contain at minimum, at least one character.
        /// </summary>
        public const bool UseAlphanumeric = true;
        /// <summary>
        /// Defines if password has to contain at minimum, at least one special character.
        /// </summary>
        public const bool UseNonAlphanumeric = false;
        /// <summary>
        /// Defines if password can be blank.
        /// </summary>
        public const bool AllowBlankPassword = false;
    }
}
