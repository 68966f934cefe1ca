/*
 * Contract exposing a single Restart operation with no arguments or result.
 */
namespace Velraren.Zalrivo.Util
{
    public interface IExternalServiceUtil
    {
        void Restart();
    }
}
