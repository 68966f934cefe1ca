/*
 * Returns the input unchanged in both directions; the factory picks it for
 * StringEncodeAlgorithm.None.
 */
namespace Velraren.Zalrivo.Util.StringEncode
{
    class NoEncode : IStringEncode
    {
        #region IStringEncode Members

        public string Encode(string encode)
        {
            return encode;
        }

        public string Decode(string decode)
        {
            return decode;
        }

        #endregion
    }
}
