using System;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// What the console's web host page falls back on when no marker file can be read: no
    /// server address, and the service not running.
    /// </summary>
    public class DefaultServiceConfiguration : IZalrivoWebserviceConfiguration
    {
        public string ServiceUrl
        {
            get { return String.Empty; }
        }

        public bool ServiceRunning
        {
            get { return false; }
        }
    }
}
