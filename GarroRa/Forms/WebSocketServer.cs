using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography;

namespace GarroRa.Forms
{
    public class WebSocketServer : IDisposable
    {
        private TcpListener _listener;
        private int _port;
        private bool _isRunning;
        private Thread _listenThread;

        public event Action<WebSocketSession, string> NewMessageReceived;
        public event Action<WebSocketSession> NewSessionConnected;

        /// <summary>
        /// Only stores the port; nothing is bound until Start, so a bad or busy port shows up as
        /// Start returning false.
        /// </summary>
        public bool Setup(int port)
        {
            _port = port;
            return true;
        }

        public bool Start()
        {
            try
            {
                // Listens on loopback only: the clients are the program's own pages on this
                // machine. Any failure, for example a port already in use, is reported as false
                // instead of thrown.
                _listener = new TcpListener(IPAddress.Loopback, _port);
                _listener.Start();
                _isRunning = true;

                _listenThread = new Thread(ListenLoop);
                // A background thread, so a running listener does not keep the process alive on
                // exit.
                _listenThread.IsBackground = true;
                _listenThread.Start();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Stop()
        {
            // The flag is cleared before the listener stops, so the exception from the blocked
            // accept call ends the loop instead of retrying.
            _isRunning = false;
            if (_listener != null)
            {
                try { _listener.Stop(); } catch { }
                _listener = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void ListenLoop()
        {
            while (_isRunning)
            {
                try
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    var session = new WebSocketSession(client);
                    // Subscribes before the handshake is queued, so no message from the session
                    // can arrive before it is forwarded.
                    session.MessageReceived += (s, msg) => NewMessageReceived?.Invoke(s, msg);

                    // The handshake runs on the pool so a slow client cannot hold up accepting
                    // other clients.
                    ThreadPool.QueueUserWorkItem(DoHandshake, session);
                }
                catch
                {
                    // While running, an accept error is ignored and the loop continues.
                    if (!_isRunning) return; 
                }
            }
        }

        private void DoHandshake(object state)
        {
            var session = (WebSocketSession)state;
            try
            {
                // Listeners are told about the session only after a successful handshake, and
                // before receiving starts.
                if (session.Handshake())
                {
                    NewSessionConnected?.Invoke(session);
                    session.StartReceiveLoop();
                }
                else
                {
                    session.Close();
                }
            }
            catch
            {
                // Any error during the handshake or the receive start closes the session, so no
                // half-open connection is left.
                session.Close();
            }
        }
    }
}
