/*
 * Walks a culture's parent chain up to its first neutral culture, for example "en-US" gives "en".
 */
using System;
using System.Globalization;

namespace Velraren.Zalrivo.Util
{
    public static class CultureInfoUtil
    {
        public static CultureInfo GetNeutralCulture(this CultureInfo cultureInfo)
        {
            // The invariant culture is refused before the walk starts.
            if (cultureInfo.Equals(CultureInfo.InvariantCulture))
            {
                throw new ArgumentException("Unable to create neutral culture from invariant culture!");
            }

            CultureInfo currentCulture = cultureInfo;
            while (!currentCulture.IsNeutralCulture)
            {
                currentCulture = currentCulture.Parent;
                // A culture that is its own Parent ends the chain without a neutral culture, so
                // the walk throws instead of looping forever.
                if (currentCulture.Parent == currentCulture)
                {
                    throw new InvalidOperationException("Invalid culture!");
                }
            }

            return currentCulture;
        }
    }
}
