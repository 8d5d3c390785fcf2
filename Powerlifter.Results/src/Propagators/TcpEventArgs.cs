using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Powerlifter.Results.Propagators
{
    /// <summary>
    /// Represents event args for all TCP events.
    /// </summary>
    public class TcpEventArgs : EventArgs
    {
        private Socket m_Socket;
        private string m_InstanceID;
        private string m_RemoteName;
        private IDictionary<string, object> m_Variables;

        /// <summary>
        /// Return Socket associated with current event.
        /// </summary>
        public Socket Socket { get { return m_Socket; } }
        /// <summary>
        /// Return IPAddress object for remote client connection
        /// </summary>
        public IPAddress RemoteIP { get { return ((IPEndPoint)m_Socket.RemoteEndPoint).Address; } }
        /// <summary>
        /// Return name of remote client as NETBios name.
        /// </summary>
        public string RemoteName { get { return m_RemoteName ?? (m_RemoteName = NetUtils.GetNetBiosName(RemoteIP)); } }
        /// <summary>
        /// Return port number used by client while connecting to server.
        /// </summary>
        public int RemotePort { get { return ((IPEndPoint)m_Socket.RemoteEndPoint).Port; } }
        /// <summary>
        /// Specific ID of propagator instance which raised event.
        /// May be null if client does not manage such IDs.
        /// </summary>
        public string InstanceID
        {
            get { return m_InstanceID; }
            set { m_InstanceID = value; }
        }
        /// <summary>
        /// Return dictionary of custom variables defined for all associated client propagators
        /// </summary>
        public IDictionary<string, object> Variables { get { return m_Variables; } }

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="socket">Socket object associated with current event.</param>
        /// <param name="instanceId">ID of propagator instance (may be null).</param>
        /// <param name="remoteName">Name of remote client (may be null).</param>
        /// <param name="variables">Custom variables of associated client propagators.</param>
        public TcpEventArgs(Socket socket, string instanceId, string remoteName, IDictionary<string, object> variables)
        {
            m_Socket = socket;
            m_InstanceID = instanceId;
            m_RemoteName = remoteName;
            m_Variables = variables;
        }
    }
}
