namespace Velraren.Zalrivo.Service.Database.Helpers
{
    public static class CollationHelper
    {
        /// <summary>
        /// Creates SQL Server collation name from 2 letter ISO language code.<br/>
        /// Ensures that potential differencies between levels of support for some languages is handled.
        /// </summary>
        /// <param name="twoLetterIsoLanguageName">2 letters ISO language name to be converted</param>
        /// <returns>SQL Server collation name corresponding to the <paramref name="twoLetterIsoLanguageName"/> or "Latin1_General_CI_AS" (English) if <paramref name="twoLetterIsoLanguageName"/> is not found in the dictionary.</returns>
        public static string GetCollationFromTwoLetterISOLanguageName(string twoLetterIsoLanguageName)
        {
            // Matching is case-sensitive, so "CS" or null falls to the default.
            switch (twoLetterIsoLanguageName)
            {
                case "cs":
                    return "Czech_CI_AS";
                case "pl":
                    return "Polish_CI_AS";
                case "zh":
                // "zn" is handled as well as the ISO code "zh" and maps to the same collation.
                case "zn":
                    return "Chinese_Taiwan_Stroke_CI_AS";
                case "es":
                    // Spanish uses the traditional sort order rather than the modern one.
                    return "Traditional_Spanish_CI_AS";
                case "ja":
                    return "Japanese_CI_AS";
                case "fr":
                    return "French_CI_AS";
                case "ko":
                    return "Korean_Wansung_CI_AS";
                // Any unlisted code, including null, gets the English collation.
                default:
                    // Default collation (english)
                    return "Latin1_General_CI_AS";
            }
        }
    }
}
