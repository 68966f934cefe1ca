namespace Velraren.Zalrivo.Model
{
    public class ProductEdition
    {
        /// <summary>
        /// Edition codes are plain string literals, so matching is exact and case-sensitive.
        /// </summary>
        public const string BusinessProtection = "BP";
        public const string BusinessProtectionPlus = "BPP";

        public static readonly ProductEdition EP = new ProductEdition("EP");
        public static readonly ProductEdition EPP = new ProductEdition("EPP");
        public static readonly ProductEdition EPS = new ProductEdition("EPS");
        public static readonly ProductEdition EPSP = new ProductEdition("EPSP");

        private ProductEdition(string productCode)
        {
            ProductCode = productCode;
        }

        /// <summary>
        /// The code the licence and the database store for this edition.
        /// </summary>
        public string ProductCode { get; private set; }

        /// <summary>
        /// Gives the one instance of the edition with this code, ignoring case.
        /// </summary>
        public static ProductEdition FromProductCode(string productCode)
        {
            foreach (var edition in new[] { EP, EPP, EPS, EPSP })
            {
                if (string.Equals(edition.ProductCode, productCode, System.StringComparison.OrdinalIgnoreCase))
                    return edition;
            }
            throw new System.ArgumentException("Unknown product code: " + productCode, "productCode");
        }

        /// <summary>
        /// Shields only the Plus editions (EPP, EPSP) carry: anti-spam and firewall.
        /// </summary>
        private static readonly System.Guid[] PlusOnlyParts = { Shield.AntiSpamShieldId, Shield.FirewallShieldId };

        /// <summary>
        /// Shields of the server products, which only the Suite editions (EPS, EPSP) carry:
        /// Exchange and SharePoint.
        /// </summary>
        private static readonly System.Guid[] SuiteOnlyParts = { Shield.ExchangeShieldId, Shield.SharepointId };

        /// <summary>
        /// Whether this edition carries the shield or component with the given id. A part that is
        /// particular to neither the Plus nor the Suite editions belongs to all four.
        /// </summary>
        public bool Includes(System.Guid partId)
        {
            if (System.Array.IndexOf(PlusOnlyParts, partId) >= 0)
                return this == EPP || this == EPSP;
            if (System.Array.IndexOf(SuiteOnlyParts, partId) >= 0)
                return this == EPS || this == EPSP;
            return true;
        }
    }
}
