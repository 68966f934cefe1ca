/*
 * Contract that computes a new performance load from an engine count and the previous load.
 */
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    public interface ILoadBalancingStrategy
    {
        PerformanceLoad Evaluate(int engineCount, PerformanceLoad previousLoad);
    }
}
