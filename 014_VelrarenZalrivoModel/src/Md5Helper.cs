using System.Security.Cryptography;
using System.Text;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// The password hash that the console sends and the users table stores.
    /// </summary>
    public static class Md5Helper
    {
        /// <summary>
        /// MD5 of the text's UTF-8 bytes, as 32 lower-case hexadecimal digits.
        /// </summary>
        public static string GetHashString(string text)
        {
            using (var md5 = MD5.Create())
            {
                var result = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    result.Append(b.ToString("x2"));
                }
                return result.ToString();
            }
        }
    }
}
