// Stand-in for the desktop SIGNAL program (competition control): the TCP/UDP server on port 9125 that PowerSIGNAL's referee clients talk to.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SignalStub
{
	/// <summary>
	/// Where the server listens, its machine name and the handshake answer it gives.
	/// </summary>
	public class SignalServerOptions
	{
		public IPAddress Address { get; } = IPAddress.Loopback; // loopback only
		public int Port { get; set; } = 9125;
		public string MachineName { get; set; } = "SIGNAL";
		public string Function { get; set; }
		public string Number { get; set; }
		public List<KeyValuePair<string, string>> Competition { get; } = new List<KeyValuePair<string, string>>();
		public List<KeyValuePair<string, string>> Settings { get; } = new List<KeyValuePair<string, string>>();
		public TextWriter Log { get; set; } = Console.Out;
	}

	/// <summary>
	/// The desktop SIGNAL's side of the referee protocol (see TcpRefereeClient, TcpReferee and TimerHelper).
	/// </summary>
	public class SignalServer : IDisposable
	{
		private class Referee
		{
			public int Id;
			public string Machine = "?";
			public string Instance;
			public Socket Socket;
			public bool Accepted;
			public string Name { get { return Id + " " + Machine; } }
		}

		private readonly SignalServerOptions m_Options;
		private readonly object m_Lock = new object();
		private readonly HashSet<string> m_Keys = new HashSet<string>(StringComparer.Ordinal);
		private readonly List<Referee> m_Referees = new List<Referee>();
		private readonly List<string> m_Lines = new List<string>();
		private TcpListener m_Listener;
		private UdpClient m_Udp;
		private volatile bool m_Running;
		private int m_LastId;

		// Timer state, as TimerData holds it (ticks): a stopped one-minute countdown until a referee or the console changes it.
		private long? m_Start;
		private long? m_Period = TimeSpan.FromMinutes(1).Ticks;
		private long m_Elapsed;
		private long? m_Rest = TimeSpan.FromMinutes(1).Ticks;
		private int m_Status = 1; // TimerStatus: 1 Stopped, 2 Running, 3 Timeout
		private int m_Mode = 1; // TimerMode: 1 Countdown, 2 Stopwatch
		private DateTime m_Stamp = DateTime.UtcNow; // when m_Elapsed was valid

		public SignalServer(SignalServerOptions options)
		{
			m_Options = options ?? new SignalServerOptions();
		}

		/// <summary>
		/// TCP (and UDP) port actually listened on; known after Start().
		/// </summary>
		public int Port { get; private set; }

		/// <summary>
		/// Raised for every line a referee sends (handshake lines included): (referee "id machine", line).
		/// </summary>
		public event Action<string, string> LineReceived;

		/// <summary>
		/// All lines received from referees so far, in order (handshake lines included, blank lines not).
		/// </summary>
		public string[] Lines
		{
			get { lock (m_Lines) return m_Lines.ToArray(); }
		}

		public void ClearLines()
		{
			lock (m_Lines) m_Lines.Clear();
		}

		/// <summary>
		/// Waits until a received line (also one received before the call) matches; returns it, or null on timeout.
		/// </summary>
		public string WaitForLine(Func<string, bool> predicate, TimeSpan timeout)
		{
			var end = DateTime.UtcNow + timeout;
			lock (m_Lines)
			{
				for (int i = 0; ; )
				{
					for (; i < m_Lines.Count; i++)
						if (predicate(m_Lines[i]))
							return m_Lines[i];

					var left = end - DateTime.UtcNow;
					if (left <= TimeSpan.Zero)
						return null;
					Monitor.Wait(m_Lines, left);
					if (i > m_Lines.Count) // cleared meanwhile
						i = 0;
				}
			}
		}

		/// <summary>
		/// The only way to make the server accept a licence key (LICENSE: line of the handshake). For tests' own code.
		/// </summary>
		public void AcceptKey(string key)
		{
			lock (m_Lock) m_Keys.Add(key);
		}

		public void Start()
		{
			m_Listener = new TcpListener(m_Options.Address, m_Options.Port);
			m_Listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			m_Listener.Start();
			Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			m_Udp = new UdpClient(new IPEndPoint(m_Options.Address, Port));
			m_Running = true;
			new Thread(AcceptLoop) { IsBackground = true, Name = "SIGNAL tcp" }.Start();
			new Thread(UdpLoop) { IsBackground = true, Name = "SIGNAL udp" }.Start();
		}

		public void Stop()
		{
			if (!m_Running)
				return;
			m_Running = false;
			m_Listener.Stop();
			m_Udp.Close();
			Close(false);
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// Closes every client connection at once (reset), as a dropped network would.
		/// </summary>
		public void Drop()
		{
			Close(true);
		}

		/// <summary>
		/// Sends a line to every connected referee; a TIMER START/STOP/LAP/RESET line also becomes the timer state.
		/// </summary>
		public void Broadcast(string line)
		{
			if (line.StartsWith("TIMER ", StringComparison.OrdinalIgnoreCase))
				KeepTimer(line.Substring(6).Split(','));
			Log("[all] < " + line);
			SendAll(line, null);
		}

		private void Close(bool reset)
		{
			Referee[] all;
			lock (m_Lock) all = m_Referees.ToArray();
			foreach (var r in all)
			{
				try
				{
					if (reset)
						r.Socket.LingerState = new LingerOption(true, 0);
					else
						r.Socket.Shutdown(SocketShutdown.Both);
				}
				catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) // closed meanwhile by Serve
				{
				}
				r.Socket.Close();
			}
		}

		private void AcceptLoop()
		{
			while (m_Running)
			{
				Socket socket;
				try
				{
					socket = m_Listener.AcceptSocket();
				}
				catch (Exception) when (!m_Running)
				{
					break;
				}
				catch (SocketException)
				{
					continue;
				}
				var r = new Referee { Id = Interlocked.Increment(ref m_LastId), Socket = socket };
				lock (m_Lock) m_Referees.Add(r);
				new Thread(() => Serve(r)) { IsBackground = true, Name = "SIGNAL referee " + r.Id }.Start();
			}
		}

		private void Serve(Referee r)
		{
			Log("[" + r.Name + "] * connected from " + r.Socket.RemoteEndPoint);
			try
			{
				// The client's StreamWriter puts a UTF-8 BOM before MACHINE:, the reader drops it.
				using (var reader = new StreamReader(new NetworkStream(r.Socket, false), Encoding.UTF8, true))
				{
					string line, key = null;
					while ((line = reader.ReadLine()) != null && line.Length > 0)
					{
						var i = line.IndexOf(':');
						var cmd = i > 0 ? line.Substring(0, i).ToUpperInvariant() : line;
						var arg = i > 0 ? line.Substring(i + 1) : null;
						if (cmd == "MACHINE")
							r.Machine = arg;
						else if (cmd == "INSTANCE")
							r.Instance = arg;
						else if (cmd == "LICENSE")
							key = arg;
						Received(r, line);
					}
					if (line == null || !Handshake(r, key))
						return;

					while ((line = reader.ReadLine()) != null)
					{
						Received(r, line);
						if (!Command(r, line))
							break;
					}
				}
			}
			catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
			{
			}
			finally
			{
				lock (m_Lock) m_Referees.Remove(r);
				r.Socket.Close();
				Log("[" + r.Name + "] * disconnected");
			}
		}

		private bool Handshake(Referee r, string key)
		{
			bool ok;
			lock (m_Lock) ok = key != null && m_Keys.Contains(key);
			if (!ok)
			{
				Log("[" + r.Name + "] * refused: no accepted licence key");
				Send(r, "ERROR:LICENSE\r\n\r\n");
				return false;
			}

			var sb = new StringBuilder();
			lock (r) // nothing broadcast may come before the answer
			{
				lock (m_Lock)
				{
					if (r.Instance != null && m_Referees.Exists(o => o.Accepted && o.Instance == r.Instance))
					{
						r.Instance = Guid.NewGuid().ToString("N");
						sb.Append("INSTANCE:").Append(r.Instance).Append("\r\n");
					}
					r.Accepted = true;
				}
				if (m_Options.Function != null)
					sb.Append("FUNCTION:").Append(m_Options.Function).Append("\r\n");
				if (m_Options.Number != null)
					sb.Append("NUMBER:").Append(m_Options.Number).Append("\r\n");
				foreach (var p in m_Options.Competition)
					sb.Append("COMPETITION.").Append(p.Key).Append(':').Append(p.Value).Append("\r\n");
				foreach (var p in m_Options.Settings)
					sb.Append("SETTINGS.").Append(p.Key).Append(':').Append(p.Value).Append("\r\n");
				sb.Append("\r\n");
				Send(r, sb.ToString());
			}
			Log("[" + r.Name + "] * accepted");
			return true;
		}

		// A line after the handshake (TcpReferee.DoWork splits it at the first whitespace). False ends the connection.
		private bool Command(Referee r, string line)
		{
			var i = line.IndexOf(' ');
			var cmd = i > 0 ? line.Substring(0, i).ToUpperInvariant() : line.ToUpperInvariant();
			var arg = i > 0 ? line.Substring(i + 1) : "";

			if (cmd == "QUIT")
				return false;

			if (cmd == "CHANGE" && arg.StartsWith("MACHINE", StringComparison.OrdinalIgnoreCase))
			{
				r.Machine = arg.Substring(7).TrimStart(',').Trim();
			}
			else if (cmd == "TIMER")
			{
				var items = arg.Split(',');
				var kind = items[0].Trim().ToUpperInvariant();
				if (kind == "INIT" && items.Length == 1)
					Send(r, TimerInitLine() + "\r\n");
				else if (kind == "SYNCH" && items.Length == 2)
					Send(r, "TIMER SYNCH," + items[1] + "," + DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture) + "\r\n");
				else if (KeepTimer(items))
					SendAll(line, r);
			}
			return true;
		}

		// Keeps TIMER START/STOP/LAP/RESET,start,period,elapsed,rest,status[,mode] as the timer state.
		private bool KeepTimer(string[] items)
		{
			var kind = items[0].Trim().ToUpperInvariant();
			if (items.Length < 6 || (kind != "START" && kind != "STOP" && kind != "LAP" && kind != "RESET"))
				return false;
			lock (m_Lock)
			{
				m_Start = ParseLong(items[1]);
				m_Period = ParseLong(items[2]);
				m_Elapsed = ParseLong(items[3]) ?? 0;
				m_Rest = ParseLong(items[4]);
				m_Status = (int)(ParseLong(items[5]) ?? 1);
				m_Mode = items.Length > 6 ? (int)(ParseLong(items[6]) ?? 1) : 1;
				m_Stamp = DateTime.UtcNow;
			}
			return true;
		}

		// TIMER INIT,start,period,elapsed,rest,status,mode with the elapsed time brought up to now while running (as TimerData.SetElapsed).
		private string TimerInitLine()
		{
			lock (m_Lock)
			{
				var elapsed = m_Elapsed;
				var rest = m_Rest;
				var status = m_Status;
				if (status == 2)
				{
					elapsed += (DateTime.UtcNow - m_Stamp).Ticks;
					if (m_Mode == 1)
					{
						var period = m_Period ?? 0;
						rest = elapsed >= period ? 0 : period - elapsed;
						if (elapsed > period)
							status = 3;
					}
				}
				return "TIMER INIT," + Format(m_Start) + "," + Format(m_Period) + "," + Format(elapsed) + "," + Format(rest) + "," + status + "," + m_Mode;
			}
		}

		private void UdpLoop()
		{
			while (m_Running)
			{
				try
				{
					IPEndPoint from = null;
					var text = Encoding.UTF8.GetString(m_Udp.Receive(ref from));
					Log("[udp " + from + "] " + text);
					if (text == "PING")
					{
						// MainActivity.cs Ping(): reply.Split(';')[0] is the machine name.
						var reply = Encoding.UTF8.GetBytes(m_Options.MachineName + ";" + Port);
						m_Udp.Send(reply, reply.Length, from);
					}
				}
				catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
				{
				}
			}
		}

		private void Received(Referee r, string line)
		{
			lock (m_Lines)
			{
				m_Lines.Add(line);
				Monitor.PulseAll(m_Lines);
			}
			Log("[" + r.Name + "] " + line);
			LineReceived?.Invoke(r.Name, line);
		}

		private void SendAll(string line, Referee except)
		{
			Referee[] all;
			lock (m_Lock) all = m_Referees.FindAll(o => o.Accepted && o != except).ToArray();
			foreach (var r in all)
				Send(r, line + "\r\n");
		}

		private void Send(Referee r, string text)
		{
			var data = Encoding.UTF8.GetBytes(text);
			try
			{
				lock (r) r.Socket.Send(data);
			}
			catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
			{
			}
		}

		private void Log(string text)
		{
			var log = m_Options.Log;
			if (log != null)
				lock (log) log.WriteLine(text);
		}

		private static long? ParseLong(string s)
		{
			return long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : (long?)null;
		}

		private static string Format(long? v)
		{
			return v?.ToString(CultureInfo.InvariantCulture) ?? "";
		}
	}
}
