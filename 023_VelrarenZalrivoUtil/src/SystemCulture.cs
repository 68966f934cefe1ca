/*
 * Holds one process-wide culture that DefaultThreadFactory and DefaultThreadPool apply to threads,
 * and logs each change at debug level.
 */
using System.Globalization;
using log4net;

namespace Velraren.Zalrivo.Util
{
    public static class SystemCulture
    {
        private static CultureInfo _value;

        public static CultureInfo Value
        {
            get { return _value; }

            set
            {
                _log.DebugFormat("Setting system culture to {0}.", value.Name);
                _value = value;
            }
        }

        private static readonly ILog _log = LogManager.GetLogger(typeof(SystemCulture));
    }
}
