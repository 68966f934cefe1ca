/*
 * Contract with OnStart, which receives a string array of arguments, and OnStop.
 */
namespace Velraren.Zalrivo.Util.Service
{
    public interface IServiceWrapper
    {
        void OnStart(string[] args);
        void OnStop();
    }
}
