/*
 * Event data carrying the SocketError code reported for a failed socket operation.
 */
using System;

namespace Zentanex.Unity.Communication.Client
{
    public class SocketErrorEventArgs:EventArgs
    {
        public System.Net.Sockets.SocketError SocketError
        {
            get;
            set;
        }
    }
}
