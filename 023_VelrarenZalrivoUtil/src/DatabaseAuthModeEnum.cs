/*
 * Names the two database authentication modes, with fixed values zero and one.
 */
namespace Velraren.Zalrivo.Util
{
    public enum DatabaseAuthModeEnum
    {
        SSPI = 0,
        SQLAUTH = 1
    }
}
