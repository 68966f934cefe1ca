/*
 * Lists the two database kinds, numbered from one, so the default zero matches neither.
 */
namespace Velraren.Zalrivo.Util
{
    public enum DbType
    {
        MsSqlServerCe = 1,
        MsSqlServerFull = 2,
    };
}
