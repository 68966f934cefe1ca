/*
 * Contract for a unit of work run through one parameterless Execute call.
 */
namespace Velraren.Zalrivo.Service.Core
{
    public interface IMonitor
    {
        void Execute();
    }
}
