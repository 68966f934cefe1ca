/*
 * Packs a three-part version into one int, first part in the top byte, second in the next byte,
 * third in the low 16 bits, and formats it back with dots.
 */
using System;

namespace Velraren.Zalrivo.Management.Iface
{
    public class VelrarenProgramVersion
    {
        private readonly int _nativeVersion;

        public VelrarenProgramVersion(int nativeVersion)
        {
            _nativeVersion = nativeVersion;
        }

        public VelrarenProgramVersion(string nativeVersionString)
        {
            var versionComponents = nativeVersionString.Split(".".ToCharArray());
            // Anything but exactly three dot-separated parts is rejected; int.Parse throws on
            // non-numeric parts.
            if (versionComponents.Length != 3)
                throw new ArgumentException();

            // Example: "2.5.300" packs to 0x0205012C.
            _nativeVersion = (int.Parse(versionComponents[0]) << 24)
                            | (int.Parse(versionComponents[1]) << 16)
                            | (int.Parse(versionComponents[2]));
        }

        public override string ToString()
        {
            var high = (_nativeVersion & 0xFF000000) >> 24;
            var middle = (_nativeVersion & 0xFF0000) >> 16;
            var low = (short)(_nativeVersion & 0xFFFF);

            return string.Format("{0}.{1}.{2}", high, middle, low);
        }
    }
}
