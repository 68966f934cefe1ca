namespace Velraren.Zalrivo.Management.Iface
{
    using System;

    /// <summary>
    /// Represents velraren! version. Supports proper string conversion.
    /// </summary>
    public class VelrarenVersion
    {
        /// <summary>
        /// Native velraren! internal version format - major in the highest byte, minor in the next byte, build in the lowest 16 bits (e.g, 5.1.530 is represented as 0x05010212 )
        /// </summary>
        private readonly int _nativeVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="VelrarenVersion"/> class.
        /// </summary>
        /// <param name="nativeVersion">
        /// Version in native velraren! format
        /// </param>
        public VelrarenVersion(int nativeVersion)
        {
            this._nativeVersion = nativeVersion;
        }

        public VelrarenVersion(string nativeVersionString)
        {
            var split = nativeVersionString.Split(".".ToCharArray());
            // Any dot count other than two is rejected. A non-numeric part makes int.Parse throw.
            if (split.Length != 3)
            {
                throw new ArgumentException();
            }

            // Multiplication binds tighter than shift, so the shifts are 24 and 16. For "5.1.530"
            // this gives 0x05000000 | 0x00010000 | 0x212 = 0x05010212. Parts are not masked, so
            // minor must fit in 8 bits and build in 16 bits for ToString to return the same
            // numbers.
            this._nativeVersion = (int.Parse(split[0]) << 8 * 3) | (int.Parse(split[1]) << 8 * 2) | (int.Parse(split[2]));
        }

        /// <summary>
        /// Provides String conversion for velraren! version structure.
        /// </summary>
        /// <returns>
        /// The version string in major.minor.build format.
        /// </returns>
        public override string ToString()
        {
            // Unpacks the same layout the string constructor builds.
            return string.Format(
                "{0}.{1}.{2}", 
                (byte)((this._nativeVersion & 0xFF000000) >> 8 * 3), 
                (byte)((this._nativeVersion & 0xFF0000) >> 8 * 2), 
                (short)((this._nativeVersion & 0xFFFF)));
        }
    }
}
