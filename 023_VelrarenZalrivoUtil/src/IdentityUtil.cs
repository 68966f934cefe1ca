namespace Velraren.Zalrivo.Util
{
    public static class IdentityUtil
    {
        public static string GetUsername(string identity)
        {
            var separatorIndex = identity.IndexOf("\\");
            if (separatorIndex <= -1)
            {
                return string.Empty;
            }
            // For "A\b\c" the user part is "b\c", because only the first backslash splits.
            return identity.Substring(separatorIndex + 1, identity.Length - separatorIndex - 1);
        }

        public static string GetDomain(string identity)
        {
            var separatorIndex = identity.IndexOf("\\");
            if (separatorIndex <= -1)
            {
                return string.Empty;
            }
            return identity.Substring(0, separatorIndex);
        }
    }
}
