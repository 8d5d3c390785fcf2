using System;
using System.Net;

namespace Powerlifter.Results.Propagators
{
  /// <summary>
  /// Delegate for client connection events of the server
  /// </summary>
  public delegate void TcpEventHandler(object sender, TcpEventArgs e);

	/// <summary>
	/// Base interface for server Tcp propagators
	/// </summary>
  public interface ITcpServerPropagator : IPropagator
  {
		/// <summary>
		/// IP of a server (for bind only) 
		/// </summary>
		IPAddress BindIP { get; set; }
		/// <summary>
		/// Port (for bind only)
		/// </summary>
		int BindPort { get; set; }
		/// <summary>
		/// Is server active?
		/// </summary>
		bool IsActive { get; set; }
    /// <summary>
    /// How many clients are connected to the server
    /// </summary>
    int ClientsCount { get; }

		/// <summary>
		/// Signals when a client is connecting
		/// </summary>
		event TcpEventHandler ClientConnecting;
		/// <summary>
		/// Signals when a client has connected
		/// </summary>
		event TcpEventHandler ClientConnected;
		/// <summary>
		/// Signals when a client has disconnected
		/// </summary>
		event TcpEventHandler ClientDisconnected;

		/// <summary>
		/// Start the server
		/// </summary>
		void Start();
		/// <summary>
		/// Stop the server
		/// </summary>
		void Stop();

    /// <summary>
    /// Is the client still alive?
    /// </summary>
    bool IsClientAlive(string instanceId);
    /// <summary>
    /// Disconnect the client from the server
    /// </summary>
    /// <param name="instanceId"></param>
    void DisconnectClient(string instanceId);
  }
}
