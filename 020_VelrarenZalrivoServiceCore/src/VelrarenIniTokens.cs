namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Property paths of engine settings that the server itself sets and pushes to the engines.
    /// </summary>
    public static class VelrarenIniTokens
    {
        /// <summary>
        /// The engine's waits, in seconds, between its message exchanges with the server; the
        /// server sets them by load level.
        /// </summary>
        public static class LoadBalancing
        {
            /// <summary>
            /// All load balancing paths. DefaultBalancingStrategy gives one value per path, in this
            /// order.
            /// </summary>
            public static readonly string[] All = new[]
                                                      {
                                                          "avastcfg://velraren5/Common/ZALRIVOMaxWaitToGetMsg",
                                                          "avastcfg://velraren5/Common/ZALRIVOMinWaitToGetMsg",
                                                          "avastcfg://velraren5/Common/ZALRIVOMaxWaitToSendMsg",
                                                          "avastcfg://velraren5/Common/ZALRIVOMinWaitToSendMsg"
                                                      };
        }
    }
}
