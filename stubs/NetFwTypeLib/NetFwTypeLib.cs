// Plain stand-in for the Windows Firewall's COM type library (NetFwTypeLib), which only Windows has.
// The manager's one profile keeps its globally open ports in memory, for this process only; no
// host firewall is changed.
using System.Collections.Generic;

namespace NetFwTypeLib
{
    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0,
        NET_FW_SCOPE_LOCAL_SUBNET = 1
    }

    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        bool Enabled { get; set; }
    }

    public interface INetFwOpenPorts
    {
        void Add(INetFwOpenPort port);
        void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    public interface INetFwProfile
    {
        INetFwOpenPorts GloballyOpenPorts { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public class NetFwOpenPort : INetFwOpenPort
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        public NET_FW_SCOPE_ Scope { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The manager is its own policy and current profile; adding a port replaces an open port of
    /// the same number and protocol.
    /// </summary>
    public class NetFwMgr : INetFwMgr, INetFwPolicy, INetFwProfile, INetFwOpenPorts
    {
        private static readonly List<INetFwOpenPort> OpenPorts = new List<INetFwOpenPort>();

        public INetFwPolicy LocalPolicy { get { return this; } }
        public INetFwProfile CurrentProfile { get { return this; } }
        public INetFwOpenPorts GloballyOpenPorts { get { return this; } }

        public void Add(INetFwOpenPort port)
        {
            lock (OpenPorts)
            {
                Remove(port.Port, port.Protocol);
                OpenPorts.Add(port);
            }
        }

        public void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
        {
            lock (OpenPorts)
            {
                OpenPorts.RemoveAll(p => p.Port == portNumber && p.Protocol == ipProtocol);
            }
        }
    }
}
