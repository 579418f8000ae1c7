/*
 * Runs a listener whose accept callback re-arms itself, forming a chain of accepts that lasts
 * while isListening is true. Each accepted client goes through one BeginReceive and ReadCallback.
 * isListening is shared by Start, Stop and the callbacks: Stop clears it before closing the
 * listener, so the accept failure that follows is neither reported nor re-armed. Errors from every
 * stage go through RaiseError.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace DMS.Common.Net
{
    /// <summary>
    /// Asynchronous TCP server. Each accepted connection gets one read of at most 1024 bytes; the
    /// bytes read are one message, told apart by its length, and OnReadComplete hands the message
    /// and the socket to the handler, which answers on it. The socket is closed once the handler
    /// returns, unless the handler set KeepSocket to go on with it elsewhere (it closes it then).
    /// </summary>
    public class TcpServer
    {
        /// <summary>
        /// With _port left at 0, Bind takes a free port that the system chooses.
        /// </summary>
        protected int _port = 0;
        /// <summary>
        /// Passed to Listen as the length of the queue of pending connections.
        /// </summary>
        protected int _backlog = 100;
        protected bool isListening = false;
        private Socket listener = null;

        public event ReadCompleteEventHandler OnReadComplete;
        public event SocketErrorEventHandler OnError;

        public virtual bool Start()
        {
            try
            {
                listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listener.Bind(new IPEndPoint(IPAddress.Any, _port));
                listener.Listen(_backlog);
                isListening = true;
                // Only one accept is pending at a time; AcceptCallback issues the next one.
                listener.BeginAccept(new AsyncCallback(AcceptCallback), listener);
            }
            catch (Exception ex)
            {
                isListening = false;
                // On failure the listener is closed and the error is raised with no socket, so
                // Start returns false.
                if (listener != null) listener.Close();
                RaiseError(null, ex);
            }
            return isListening;
        }

        public virtual void Stop()
        {
            // Cleared before Close so that AcceptCallback, whose EndAccept then fails, neither
            // reports the error nor queues another BeginAccept.
            isListening = false;
            if (listener != null) listener.Close();
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            Socket server = (Socket)ar.AsyncState;
            Socket client;
            try
            {
                client = server.EndAccept(ar);
            }
            catch (Exception ex)
            {
                if (isListening) RaiseError(null, ex);
                return;
            }
            finally
            {
                // Sits in the finally so the next accept is queued whether this one succeeded or
                // failed, even after the return in the catch.
                if (isListening) server.BeginAccept(new AsyncCallback(AcceptCallback), server);
            }
            // Each client gets a fresh buffer, which travels with its socket in the state array to
            // ReadCallback.
            byte[] buffer = new byte[1024];
            try
            {
                client.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReadCallback), new object[] { client, buffer });
            }
            catch (Exception ex)
            {
                RaiseError(client, ex);
                client.Close();
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            object[] state = (object[])ar.AsyncState;
            Socket client = (Socket)state[0];
            try
            {
                int length = client.EndReceive(ar);
                // Zero bytes means the peer closed without sending, so the handler is not called.
                if (length == 0)
                {
                    client.Close();
                    return;
                }
                byte[] bytes = new byte[length];
                // Only the bytes read are copied: a 37-byte read gives the handler a 37-byte
                // array, and the 1024-byte buffer is dropped.
                Array.Copy((byte[])state[1], bytes, length);
                ReadCompleteEventArgs args = new ReadCompleteEventArgs(client, bytes, length);
                if (OnReadComplete != null)
                    OnReadComplete(this, args);
                // If the handler throws, this check is skipped and the catch reports the error and
                // closes the socket, even if KeepSocket was set.
                if (!args.KeepSocket)
                    client.Close();
            }
            catch (Exception ex)
            {
                RaiseError(client, ex);
                client.Close();
            }
        }

        private void RaiseError(Socket socket, Exception ex)
        {
            if (OnError != null)
            {
                // Exceptions from the error handler are swallowed so they cannot escape the
                // callback thread.
                try { OnError(this, new SocketErrorEventArgs(socket, ex)); }
                catch { }
            }
        }
    }

    public class AcceptCompleteEventArgs : EventArgs
    {
        public readonly Socket Socket;
        public AcceptCompleteEventArgs(Socket socket) { Socket = socket; }
    }

    public class ReadCompleteEventArgs : EventArgs
    {
        public readonly Socket Socket;
        public readonly byte[] Bytes;
        public readonly int Length;
        /// <summary>
        /// The only writable field: the handler sets it to true to keep the socket open after it
        /// returns.
        /// </summary>
        public bool KeepSocket;
        public ReadCompleteEventArgs(Socket socket, byte[] bytes, int length) { Socket = socket; Bytes = bytes; Length = length; }
    }

    public class SocketErrorEventArgs : EventArgs
    {
        public readonly Socket Socket;
        public readonly Exception Exception;
        public SocketErrorEventArgs(Socket socket, Exception exception) { Socket = socket; Exception = exception; }
    }

    public class DisconnectEventArgs : EventArgs
    {
        public readonly Socket Socket;
        public DisconnectEventArgs(Socket socket) { Socket = socket; }
    }
}
