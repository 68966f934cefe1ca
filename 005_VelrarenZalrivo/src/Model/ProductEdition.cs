/*
 * Holds the two edition codes as string constants for comparison.
 */
namespace Velraren.Zalrivo.Model
{
    public class ProductEdition
    {
        public const string BusinessProtection = "BP";
        public const string BusinessProtectionPlus = "BPP";
    }
}
