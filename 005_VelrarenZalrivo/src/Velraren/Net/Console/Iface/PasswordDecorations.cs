/*
 * Defines two constant marker strings used as pre- and post-password delimiters.
 */
namespace Velraren.Net.Console.Iface
{
    public static class PasswordDecorations
    {
        public const string PrePasswordSecret = "<PRE_PASSWORD_SECRET>";
        public const string PostPasswordSecret = "<POST_PASSWORD_SECRET>";
    }
}
