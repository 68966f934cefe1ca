namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Defines constants for password decoration.
    /// </summary>
    public static class PasswordDecorations
    {
        /// <summary>
        /// Defines password secret to be concatenated before algorithm is applied.
        /// </summary>
        public const string PrePasswordSecret = "<PRE_PASSWORD_SECRET>";

        /// <summary>
        /// Defines password secret to be concatenated after algorithm is applied.
        /// </summary>
        public const string PostPasswordSecret = "<POST_PASSWORD_SECRET>";        
    }
}
