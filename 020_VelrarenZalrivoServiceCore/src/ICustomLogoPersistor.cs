/*
 * Contract that saves dark- and light-background logo bytes together and reads each one back
 * separately.
 */
namespace Velraren.Zalrivo.Service.Core
{
    public interface ICustomLogoPersistor
    {
        void Save(byte[] darkBackgroundImageContent, byte[] lightBackgroundImageContent);
        byte[] GetLightBackgroundLogo();
        byte[] GetDarkBackgroundLogo();
    }
}
