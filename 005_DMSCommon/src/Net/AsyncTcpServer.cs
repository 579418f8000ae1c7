/*
 * Declares the delegate signatures for accept-complete, read-complete, socket-error and disconnect
 * events; each takes a sender and its own event-args type.
 */
using System.Net.Sockets;

namespace DMS.Common.Net
{
    #region event define

    public delegate void AcceptCompleteEventHandler(object sender, AcceptCompleteEventArgs e);
    public delegate void ReadCompleteEventHandler(object sender, ReadCompleteEventArgs e);
    public delegate void SocketErrorEventHandler(object sender, SocketErrorEventArgs e);
    public delegate void DisconnectEventHandler(object sender, DisconnectEventArgs e); 

    #endregion
}
