using System;

namespace Powerlifter.Results.Propagators
{
	/// <summary>
	/// Base interface for client Tcp propagators
	/// </summary>
	public interface ITcpClientPropagator : IPropagator
	{
    /// <summary>
    /// ID of the instance
    /// </summary>
    string InstanceID { get; set; }

		/// <summary>
		/// IP or hostname of a server
		/// </summary>
		string HostOrIP { get; set; }
		/// <summary>
		/// Server port
		/// </summary>
		int Port { get; set; }
		/// <summary>
		/// Is client connected?
		/// </summary>
		bool IsConnected { get; set; }

		/// <summary>
		/// Signals that the client is connected to the server
		/// </summary>
		event EventHandler Connected;
		/// <summary>
		/// Signal that the client is disconnected from the server
		/// </summary>
		event EventHandler Disconnected;

		/// <summary>
		/// Connect to the server
		/// </summary>
		void Connect();
		/// <summary>
		/// Disconnect from the server
		/// </summary>
		void Disconnect();

		/// <summary>
		/// Send update initialization request
		/// </summary>
		void InitializeData();
		/// <summary>
		/// Send the server time request, calculate delta and subtract it from the current time.
		/// For the internal use only
		/// </summary>
		void SynchTime();
	}
}
