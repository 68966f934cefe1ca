/*
 * Declares the public EngineCommandQueue class, which has no members.
 */
using System.ServiceModel;
using log4net;

namespace Velraren.Zalrivo.Service.Core.EngineAdapters
{
    public class EngineCommandQueue
    {
    }
}
