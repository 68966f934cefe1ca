/*
 * Two-value enum marking something as included or excluded; Included is the default zero.
 */
namespace Velraren.Zalrivo.Util
{
    public enum FilterOption
    {
        Included,
        Excluded
    };
}
