using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Velraren.Messaging
{
    /// <summary>
    /// Raised by a socket when it receives data.
    /// </summary>
    public class SocketActivityArgs : EventArgs
    {
    }

    /// <summary>
    /// Counts generations of a fixed span and remembers in which generation each registered
    /// socket was last active. A socket with no activity during a whole generation is inactive.
    /// A span of zero counts no generations. NextGeneration is raised under the lock of the
    /// observer.
    /// </summary>
    public class SocketActivityObserver : IDisposable
    {
        private readonly object _sync = new object();
        private readonly Dictionary<ISocket, int> _lastActivity = new Dictionary<ISocket, int>();
        private Timer _timer;
        private TimeSpan _generationSpan;
        private int _generation;
        private bool _disposed;

        public event GenerationEvent NextGeneration;

        public SocketActivityObserver(TimeSpan generationSpan)
        {
            GenerationSpan = generationSpan;
        }

        /// <summary>
        /// The length of one generation. A new span restarts the timer, so the next generation
        /// begins one new span later; a span of zero stops counting.
        /// </summary>
        public TimeSpan GenerationSpan
        {
            get
            {
                lock (this)
                {
                    return _generationSpan;
                }
            }
            set
            {
                lock (this)
                {
                    if (_disposed)
                        return;
                    _generationSpan = value;
                    if (value > TimeSpan.Zero)
                    {
                        if (_timer == null)
                            _timer = new Timer(OnTimer, null, value, value);
                        else
                            _timer.Change(value, value);
                    }
                    else if (_timer != null)
                    {
                        _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
            }
        }

        public IEnumerable<ISocket> InactiveSockets
        {
            get
            {
                lock (_sync)
                {
                    return _lastActivity.Where(s => s.Value < _generation - 1).Select(s => s.Key).ToList();
                }
            }
        }

        public void RegisterSocket(ISocket socket)
        {
            lock (_sync)
            {
                if (!_lastActivity.ContainsKey(socket))
                    socket.Activity += OnActivity;
                _lastActivity[socket] = _generation;
            }
        }

        public void UnregisterSocket(ISocket socket)
        {
            lock (_sync)
            {
                if (_lastActivity.Remove(socket))
                    socket.Activity -= OnActivity;
            }
        }

        /// <summary>
        /// Restarts the count at zero, keeping each socket's distance to the current generation.
        /// </summary>
        public void Rejuvenate()
        {
            lock (_sync)
            {
                foreach (var socket in _lastActivity.Keys.ToList())
                    _lastActivity[socket] -= _generation;
                _generation = 0;
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                _disposed = true;
                if (_timer != null)
                    _timer.Dispose();
            }
            lock (_sync)
            {
                foreach (var socket in _lastActivity.Keys)
                    socket.Activity -= OnActivity;
                _lastActivity.Clear();
            }
        }

        private void OnActivity(ISocket sender, SocketActivityArgs args)
        {
            lock (_sync)
            {
                if (_lastActivity.ContainsKey(sender))
                    _lastActivity[sender] = _generation;
            }
        }

        private void OnTimer(object state)
        {
            lock (this)
            {
                if (_disposed)
                    return;
                int generation;
                lock (_sync)
                {
                    generation = ++_generation;
                }
                var handler = NextGeneration;
                if (handler != null)
                    handler(generation);
            }
        }
    }
}
