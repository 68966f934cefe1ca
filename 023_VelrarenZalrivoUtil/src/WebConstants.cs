namespace Velraren.Zalrivo.Util
{
    /// <summary>Constants Used by module Velraren.Zalrivo.Util.Web.</summary>
    public sealed class WebConstants
    {
        /// <summary>Secure token</summary>
        public const string SECURE = "secure";

        /// <summary>Referrer token</summary>
        public const string REFERRER = "referrer";

        /// <summary>Console identification</summary>
        public const string CONSOLE = "Console";

        /// <summary>http identification</summary>
        public const string HTTP = "http";

        /// <summary>https identification</summary>
        public const string HTTPS = "https";

        /// <summary>Service</summary>
        public const string SERVICE = "Service.aspx";

        /// <summary>Default page</summary>
        public const string DEFAULT = "Default.aspx";

        /// <summary>Name of the custom logo file for the online console login page</summary>
        public const string CUSTOM_LOGO_FILENAME = "customlogo.bin";

        /// <summary>Name of the custom logo file for the online console login page</summary>
        public const string CUSTOM_LOGO_LIGHT_BACKGROUND_FILENAME = "customlogo_lightbackground.bin";

        /// <summary>Name of the last modified custom logo URL parameter</summary>
        public const string CUSTOM_LOGO_LASTMODIFIED_PARAMETER = "lastmodified";

        /// <summary>Maximum width that a custom logo can have</summary>
        public const int CUSTOM_LOGO_MAX_WIDTH = 125;

        /// <summary>Maximum height that a custom logo can have</summary>
        public const int CUSTOM_LOGO_MAX_HEIGHT = 45;

        /// <summary>The user friendly max custom logo file size</summary>
        public const string CUSTOM_LOGO_FILE_SIZE_FRIENDLY = "2 MB";

        /// <summary>The max custom logo file size</summary>
        public const long CUSTOM_LOGO_FILE_SIZE_BYTES = 2000000;
    }
}
