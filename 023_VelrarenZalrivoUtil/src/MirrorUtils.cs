using log4net;


namespace Velraren.Zalrivo.Util
{
    public static class MirrorUtils
    {
        /// <summary>
        /// Returns the path without trailing directory separators.
        /// </summary>
        public static string FixupPathForSetifMirror(string path)
        {
            // Trims only backslashes: "C:\data\\" becomes "C:\data" and "C:\" becomes "C:".
            return path.TrimEnd('\\');
        }
    }
}
