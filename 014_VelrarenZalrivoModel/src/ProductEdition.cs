namespace Velraren.Zalrivo.Model
{
    public class ProductEdition
    {
        /// <summary>
        /// Edition codes are plain string literals, so matching is exact and case-sensitive.
        /// </summary>
        public const string BusinessProtection = "BP";
        public const string BusinessProtectionPlus = "BPP";
    }
}
