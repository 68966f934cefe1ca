/*
 * Wraps an int VPS version and prints it as two hexadecimal fields: the bits above the low byte,
 * then the low byte.
 */
namespace Velraren.Zalrivo.Management.Iface
{
    public class VelrarenVpsVersion
    {
        private readonly int _nativeVersion;

        public VelrarenVpsVersion(int nativeVersion)
        {
            _nativeVersion = nativeVersion;
        }

        public VelrarenVpsVersion(string nativeVersionString)
        {
            _nativeVersion = int.Parse(nativeVersionString);
        }

        public override string ToString()
        {
            // Example: 0x1234 gives major 0x12 and minor 0x34, printed "12-34".
            var major = (_nativeVersion & 0xffffff00) >> 8;
            var minor = (_nativeVersion & 0xff);

            return string.Format("{0:x}-{1:x}", major, minor);
        }
    }
}
