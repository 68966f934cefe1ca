/*
 * Maps the number of connected engines to one of seven fixed load levels, each carrying four
 * balancing values. A tolerance band around each boundary keeps counts near a boundary from making
 * the level flip back and forth. Levels and boundaries are built once by the static constructor,
 * and Evaluate walks down or up from the previous level until the count fits.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    public class DefaultBalancingStrategy : ILoadBalancingStrategy
    {
        #region | Static Members |

        private static PerformanceLoad[] _loads;
        /// <summary>
        /// Boundary i separates level i from level i+1: six boundaries for seven levels, with none
        /// above the top level.
        /// </summary>
        private static int[] _thresholds;

        static DefaultBalancingStrategy()
        {
            Initialize();
        }

        #endregion

        #region | Constructors |

        public DefaultBalancingStrategy()
        {
            // Half this fraction is the tolerance on each side of a boundary, so 0.10 gives 5%.
            IgnoreThreshold = 0.10;
        }

        #endregion

        #region | Properties |

        public double IgnoreThreshold { get; set; }

        #endregion

        #region | Static Methods |

        private static void Initialize()
        {
            _thresholds = new[] { 20, 50, 100, 200, 500, 1000 };
            _loads = new PerformanceLoad[7];

            _loads[0] = new PerformanceLoad(0, InitBalancingParameters(new[] { 60, 10, 60, 10 }));
            _loads[1] = new PerformanceLoad(1, InitBalancingParameters(new[] { 60, 10, 60, 10 }));
            _loads[2] = new PerformanceLoad(2, InitBalancingParameters(new[] { 90, 20, 90, 20 }));
            _loads[3] = new PerformanceLoad(3, InitBalancingParameters(new[] { 120, 30, 120, 30 }));
            _loads[4] = new PerformanceLoad(4, InitBalancingParameters(new[] { 240, 40, 240, 40 }));
            _loads[5] = new PerformanceLoad(5, InitBalancingParameters(new[] { 480, 60, 480, 60 }));
            _loads[6] = new PerformanceLoad(6, InitBalancingParameters(new[] { 900, 120, 900, 120 }));
        }

        private static IList<NativeProperty> InitBalancingParameters(int[] input)
        {
            // Each level must give one value per load-balancing token, in token order; a mismatch
            // throws while the static constructor runs.
            if (VelrarenIniTokens.LoadBalancing.All.Length != input.Length)
                throw new ArgumentException("Invalid input length!", "input");

            var properties = new List<NativeProperty>(VelrarenIniTokens.LoadBalancing.All.Length);
            for (int i = 0; i < VelrarenIniTokens.LoadBalancing.All.Length; i++)
            {
                properties.Add(new NativeProperty { PropertyPath = VelrarenIniTokens.LoadBalancing.All[i], PropertyValue = input[i].ToString() });
            }

            return properties;
        }

        #endregion

        #region | Public Methods |

        public PerformanceLoad Evaluate(int engineCount, PerformanceLoad previousLoad)
        {
            if (previousLoad == null)
                previousLoad = _loads[0];

            // The boundary above the previous level; the top level uses int.MaxValue, so from
            // there the level can only fall.
            int treshold = previousLoad.Load < _thresholds.Length ? _thresholds[previousLoad.Load] : int.MaxValue;
            int newLoad = previousLoad.Load;
            if (engineCount < treshold)
            {
                if (previousLoad.Load == 0)
                    return previousLoad;

                for (int i = previousLoad.Load - 1; i >= 0; i--)
                {
                    // A boundary is crossed downward only when the count is below it minus the
                    // tolerance. From level 2 with 45 engines: 50 minus floor(2.5) gives 48, so
                    // the level drops to 1; 20 minus 1 gives 19, and 45 is above that, so the
                    // result is level 1. With 49 engines it stays at 2.
                    if (engineCount >= _thresholds[i] - Math.Floor(IgnoreThreshold * 0.5 * _thresholds[i]))
                        break;

                    newLoad--;
                }
            }
            else
            {
                if (previousLoad.Load == _loads.Length - 1)
                    return previousLoad;

                for (int i = previousLoad.Load; i < _thresholds.Length; i++)
                {
                    // Going up mirrors this with boundary plus tolerance. From level 2 with 300
                    // engines, the count passes 105 and 210 but not 525, giving level 4; with 104
                    // engines it stays at 2.
                    if (engineCount <= _thresholds[i] + Math.Floor(IgnoreThreshold * 0.5 * _thresholds[i]))
                        break;

                    newLoad++;
                }
            }

            return _loads[newLoad];
        }

        #endregion
    }
}
