/*
 * A referee device reached over a socket. A worker running DoWork polls the non-blocking socket,
 * appends received bytes to a TcpBuffer, splits each complete CRLF line into a command word and an
 * argument, and hands them to the virtual ProcessCommand. When nothing moves for a few randomized
 * seconds, the same loop sends a PING that may carry device status, and any receive or send
 * postpones it. Send writes whole lines under a lock shared with the ping, so the two never
 * interleave. Socket errors, command failures or a dead connection end in Disconnect.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Powerlifter.Referees.Network
{
	using Powerlifter.Binding;

	public class TcpReferee : Referee
	{
		protected String m_ID;
		protected IPAddress m_IP;
		protected String m_DeviceName;
		protected String m_DeviceInfo;
		protected float? m_BatteryLevel;
		protected bool? m_IsLocked;
		protected PersonFunction? m_Function;
		protected int? m_Number;

		protected bool m_IsConnected;
		protected Socket m_Socket;
		protected TcpBuffer m_Buffer;
		protected Thread m_Worker;
		private readonly Random m_Rnd = new Random();
		/// <summary>
		/// The time the worker next sends a PING; it is guarded by m_PingLock because both Send and
		/// the worker move it.
		/// </summary>
		private DateTime? m_TimeToPing;
		private readonly object m_PingLock = new object();
		private DateTime? m_LastActivity;
		private RefereeFlags? m_LastSignal;
		private Decimal? m_LastPoints;

		private readonly object m_SendLock = new object();
		
		public string ID
		{
			get { return m_ID; }
		}

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public IPAddress IP
		{
			get { return m_IP; }
		}

		public virtual string DeviceName
		{
			get { return m_DeviceName; }
			set
			{
				value = value.ValueOrNull();
				if (m_DeviceName == value)
					return;

				m_DeviceName = value;
				OnPropertyChanged("DeviceName");
			}
		}

		public string DeviceInfo
		{
			get { return m_DeviceInfo; }
		}

		public float? BatteryLevel
		{
			get { return m_BatteryLevel; }
		}

		public bool? IsLocked
		{
			get { return m_IsLocked; }
		}

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public PersonFunction? Function
		{
			get { return m_Function; }
		}

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public int? Number
		{
			get { return m_Number; }
		}

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public DateTime? LastActivity
		{
			get { return m_LastActivity; }
		}

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public RefereeFlags? LastSignal
		{
			get { return m_LastSignal; }
		}

		[ObjectViewSettings(ObjectViewUsage.Internal)]
		public Decimal? LastPoints
		{
			get { return m_LastPoints; }
		}

		public bool IsActive
		{
			// True while a socket exists and either the flag is set or the socket still reports
			// connected.
			get { return m_Socket != null && (m_IsConnected || m_Socket.Connected); }
		}

		protected TcpReferee()
		{
			m_Buffer = new TcpBuffer();
		}

		public virtual void Disconnect()
		{
			Disconnect(false);
		}

		/// <summary>
		/// Callers outside the worker abort and join it first, so the socket is not torn down under
		/// a running loop; the worker passes true because it cannot join itself.
		/// </summary>
		protected internal virtual void Disconnect(bool fromWorker)
		{
			if (m_Socket == null)
				return;

			if (!fromWorker && m_Worker != null)
			{
				m_Worker.Abort();
				if (m_Worker != null)
					m_Worker.Join();

				m_Worker = null;
			}

			if (m_Socket == null) // the worker disconnected meanwhile
				return;
			NetUtils.DisconnectClient(m_Socket);
			m_Buffer.Clear();
			m_Socket = null;
			m_IsConnected = false;
			OnPropertyChanged("IsActive");
		}

		private bool CheckConnection(bool fromWorker)
		{
			bool disconnected = false;
			try
			{
				// The socket counts as dead only when it is unreadable (or readable but not
				// connected), not writable, and has an error pending; each poll waits 100
				// microseconds.
				if ((!m_Socket.Poll(100, SelectMode.SelectRead) || !m_Socket.Connected)
					&& !m_Socket.Poll(100, SelectMode.SelectWrite)
					&& m_Socket.Poll(100, SelectMode.SelectError))
				{
					disconnected = true;
				}
			}
			catch (ObjectDisposedException)
			{
				disconnected = true;
			}

			if (disconnected)
			{
				Disconnect(fromWorker);
				return false;
			}

			return true;
		}

		private void SetupNextPing(Int32 minDelay, Int32 maxDelay)
		{
			// The upper bound of Random.Next is exclusive, so (3, 6) gives 3, 4 or 5 seconds
			// ahead.
			DateTime dt = DateTime.Now.AddSeconds(m_Rnd.Next(minDelay, maxDelay));
			lock (m_PingLock)
			{
				// Keeps the later time, so activity postpones a ping but never brings it forward,
				// unless the two times are more than a minute apart.
				if (!m_TimeToPing.HasValue || dt > m_TimeToPing.Value || Math.Abs((dt - m_TimeToPing.Value).TotalMinutes) > 1)
					m_TimeToPing = dt;
			}
		}

		protected void DoWork()
		{
			byte[] buf = new byte[m_Socket.ReceiveBufferSize];

			while (Threads.IsThreadActive())
			{
				try
				{
					// Nothing is read while the socket is in blocking mode; the loop retries
					// immediately.
					if (m_Socket.Blocking)
						continue;

					if (!CheckConnection(true))
						break;

					bool wouldBlock = false;
					// Snapshot used to raise LastActivity only when a command in this pass changed
					// it.
					var lastActivity = m_LastActivity;
					int receiveAmount = 0;
					try
					{
						receiveAmount = m_Socket.Receive(buf, 0, buf.Length, SocketFlags.None);
						if (receiveAmount > 0)
						{
							m_Buffer.Write(buf, 0, receiveAmount);
							SetupNextPing(3, 6); // setup next ping after receiving any data
						}
					}
					catch (ObjectDisposedException)
					{
						break;
					}
					catch (SocketException ex)
					{
						// WouldBlock means only that no data has arrived yet; IOPending and
						// NoBufferSpaceAvailable also pick the longer pause. Any other error
						// disconnects.
						if (ex.SocketErrorCode == SocketError.WouldBlock
							|| ex.SocketErrorCode == SocketError.IOPending
							|| ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
						{
							if (ex.SocketErrorCode == SocketError.IOPending
								|| ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
							{
								wouldBlock = true;
							}

							// Non-blocking error.
						}
						else
						{
							Disconnect(true);
							break;
						}
					}

					String command;
					while ((command = m_Buffer.ReadLine()) != null)
					{
						// "PING 0.50,1" gives cmd "PING" and arg "0.50,1"; a line with no
						// whitespace, or starting with it, is taken whole with a null argument.
						int split = command.IndexOfWhitespace();
						String cmd = split > 0 ? command.Substring(0, split) : command;
						String arg = split > 0 ? command.Substring(split + 1) : null;

						// Device pings do not count as activity.
						if (cmd != "PING")
							m_LastActivity = DateTime.Now;

						try
						{
							ProcessCommand(cmd, arg);
							// Ends the worker once the connection flag is off after a command.
							if (!m_IsConnected) // allow processing only on active connection
								return;
						}
						catch (Exception)
						{
							Disconnect(true);
							return;
						}
					}

					// Pings only in an idle pass: nothing received, no backpressure and an empty
					// buffer.
					if (!wouldBlock && receiveAmount <= 0 && m_Buffer.Length == 0)
					{
						// Check for PING.
						DateTime? timeToPing;
						lock (m_PingLock)
						{
							if (!m_TimeToPing.HasValue)
								m_TimeToPing = DateTime.Now.AddSeconds(m_Rnd.Next(1, 6));

							timeToPing = m_TimeToPing;
						}

						if (timeToPing.HasValue && timeToPing <= DateTime.Now)
						{
							// Send PING.
							byte[] dataToSend = s_PingData;
							// The base status formats to null, so the bare s_PingData line is sent
							// unless an override supplies values.
							String deviceStatus = this.EnsureDeviceStatus()?.FormatAsArgument();
							if (!Strings.IsEmpty(deviceStatus))
								dataToSend = Encoding.UTF8.GetBytes($"PING {deviceStatus}\r\n");

							try
							{
								// Shares m_SendLock with Send so a ping cannot land inside a
								// multi-chunk message.
								lock (m_SendLock)
									m_Socket.Send(dataToSend, 0, dataToSend.Length, SocketFlags.None);

								SetupNextPing(1, 6);
							}
							catch (ObjectDisposedException)
							{
								break;
							}
							catch (SocketException ex)
							{
								if (ex.SocketErrorCode == SocketError.WouldBlock
									|| ex.SocketErrorCode == SocketError.IOPending
									|| ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
								{
									if (ex.SocketErrorCode == SocketError.IOPending
										|| ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
									{
										wouldBlock = true;
									}

									// Non-blocking error.
								}
								else
								{
									Disconnect(true);
									break;
								}
							}
						}
					}

					if (receiveAmount > 0 && m_LastActivity != lastActivity)
						OnPropertyChanged("LastActivity");

					// The idle pause is 10 ms normally, or 100 ms under IOPending or exhausted
					// buffers.
					if (receiveAmount <= 0)
						Thread.Sleep(wouldBlock ? 100 : 10);
				}
				catch (ThreadAbortException)
				{
					break;
				}
			}
		}

		protected virtual DeviceStatusEventArgs EnsureDeviceStatus()
		{
			return new DeviceStatusEventArgs();
		}

		/// <summary>
		/// Returns true when handled; the base class handles only PING, whose argument is read as
		/// "battery,locked".
		/// </summary>
		protected virtual bool ProcessCommand(String command, String argument)
		{
			if (command == "PING")
			{
				var oldBattery = m_BatteryLevel;
				var oldLocked = m_IsLocked;
				if (Strings.IsEmpty(argument))
				{
					m_BatteryLevel = null;
					m_IsLocked = null;
				}
				else
				{
					String[] args = argument.Split(',');
					m_BatteryLevel = args.Length > 0 ? args[0].ParseNullableFloat() : null;
					// "0.75" alone leaves IsLocked null, and a second field that does not parse to
					// 1 means unlocked.
					m_IsLocked = args.Length > 1 ? Numbers.ParseInt(args[1]) == 1 : (Boolean?)null;
				}

				if (m_BatteryLevel != oldBattery)
					OnPropertyChanged("BatteryLevel");
				if (m_IsLocked != oldLocked)
					OnPropertyChanged("IsLocked");

				return true;
			}

			return false;
		}

		public bool Send(String command)
		{
			if (!m_IsConnected)
				return false;

			if (!m_IsConnected || !CheckConnection(false))
				return false;

			// Ensures the CRLF terminator, the same one this class splits incoming lines on.
			if (!command.EndsWith("\r\n"))
				command += "\r\n";

			byte[] msg = Encoding.UTF8.GetBytes(command);
			int sendAmount = 0;
			SocketException socketError = null;

			lock (m_SendLock)
			{
				while (sendAmount < msg.Length)
				{
					try
					{
						// Sends chunks no larger than SendBufferSize and advances by what the
						// socket accepted, continuing partial sends.
						int delta = m_Socket.Send(msg, sendAmount, Math.Min(msg.Length - sendAmount, m_Socket.SendBufferSize), SocketFlags.None);
						sendAmount += delta;
					}
					catch (SocketException ex)
					{
						if (ex.SocketErrorCode == SocketError.WouldBlock)
						{
							// Non-blocking
							Thread.Sleep(10);
						}
						else if (ex.SocketErrorCode == SocketError.IOPending || ex.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
						{
							// Non-blocking, but we have to wait more.
							Thread.Sleep(100);
						}
						else
						{
							socketError = ex;
							break;
						}
					}
				}
			}

			// Disconnects outside m_SendLock, then rethrows the socket error to the caller.
			if (socketError != null)
			{
				Disconnect(false);
				throw socketError;
			}

			SetupNextPing(3, 6); // setup next ping after sending any data
			return true;
		}

		private static readonly byte[] s_PingData = Encoding.UTF8.GetBytes("PING\r\n");
	}
}
