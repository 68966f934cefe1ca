using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// The two custom logo images exchanged with the console: one for dark and one for light
    /// backgrounds. Each is the raw file content. A null or empty array means that image is not
    /// stored (when read) or is left as it is (when uploaded).
    /// </summary>
    [DataContract]
    public class CustomLogo
    {
        [DataMember]
        public byte[] DarkBackgroundImageContent { get; set; }

        [DataMember]
        public byte[] LightBackgroundImageContent { get; set; }
    }
}
