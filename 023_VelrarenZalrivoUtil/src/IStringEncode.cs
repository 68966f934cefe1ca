/*
 * Pairs an Encode and a Decode method, each mapping string to string.
 */
namespace Velraren.Zalrivo.Util
{
    public interface IStringEncode
    {
        string Encode(string encode);
        string Decode(string decode);
    }
}
