// ReSharper disable InconsistentNaming
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public static class AttrNames
    {
        /// <summary>
        /// Attribute names as string constants, keeping their mixed-case spelling exactly as
        /// written.
        /// </summary>
        public const string CN             = "cn";
        public const string DNS_HOST_NAME  = "dNSHostName";
    }
}
