using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// One load level of the server and the load balancing properties pushed to the engines at
    /// that level.
    /// </summary>
    public class PerformanceLoad
    {
        public PerformanceLoad(int load, IList<NativeProperty> parameters)
        {
            Load = load;
            Parameters = parameters;
        }

        public int Load { get; private set; }

        public IList<NativeProperty> Parameters { get; private set; }

        public override string ToString()
        {
            return Load.ToString();
        }
    }
}
