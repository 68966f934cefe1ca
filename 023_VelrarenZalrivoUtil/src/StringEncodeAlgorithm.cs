/*
 * Names the string encoding choices, None or Base64, where None is zero.
 */
namespace Velraren.Zalrivo.Util
{
    public enum StringEncodeAlgorithm
    {
        None,
        Base64
    }
}
