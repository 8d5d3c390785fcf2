using System;
using System.Collections.Generic;
using System.Threading;
using Powerlifter.Licensing;
using Powerlifter.Referees;
using Powerlifter.Referees.Network;
using SignalStub;
using Xunit;

namespace Powerlifter.Tests
{
	// The referee client (002) against the SIGNAL stand-in, joined as MainActivity joins it.
	public class RefereeClientTests
	{
		internal static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

		internal static SignalServer Server(Action<SignalServerOptions> setup = null)
		{
			var o = new SignalServerOptions { Port = 0, Log = null };
			setup?.Invoke(o);
			var s = new SignalServer(o);
			s.Start();
			return s;
		}

		internal static string Line(SignalServer s, string prefix)
		{
			return s.WaitForLine(l => l.StartsWith(prefix, StringComparison.Ordinal), Wait);
		}

		internal static void Until(Func<bool> done)
		{
			var end = DateTime.UtcNow + Wait;
			while (!done() && DateTime.UtcNow < end)
				Thread.Sleep(20);
			Assert.True(done());
		}

		[Fact]
		public void RefusedWithoutAcceptedKey()
		{
			using (var server = Server())
			{
				var client = new TcpRefereeClient();
				Assert.Throws<LicenseException>(() => client.Connect("127.0.0.1", server.Port, "ANDROID"));
				Assert.False(client.IsActive);
				Assert.NotNull(Line(server, "LICENSE:ANDROID"));

				// The same client connects once the key is accepted; a port nobody listens on fails plainly.
				server.AcceptKey("ANDROID");
				client.Connect("127.0.0.1", server.Port, "ANDROID");
				Assert.True(client.IsActive);
				client.Disconnect();
				server.Stop();
				Assert.ThrowsAny<System.Net.Sockets.SocketException>(() => client.Connect("127.0.0.1", server.Port, "ANDROID"));
				Assert.False(client.IsConnecting);
			}
		}

		[Fact]
		public void AssignedInformedSendsSignalAndQuits()
		{
			using (var server = Server(o =>
			{
				o.Function = "Referee";
				o.Number = "2";
				o.Competition.Add(new KeyValuePair<string, string>("Type", "Powerlifting"));
				o.Competition.Add(new KeyValuePair<string, string>("Competitor", "Jan Novak"));
				o.Competition.Add(new KeyValuePair<string, string>("Weight", "120.5"));
				o.Competition.Add(new KeyValuePair<string, string>("Unit", "kg"));
				o.Settings.Add(new KeyValuePair<string, string>("ColorCards", "true"));
			}))
			{
				server.AcceptKey("ANDROID");
				var client = new TcpRefereeClient();
				var changed = new List<string>();
				client.Competition.PropertyChanged += (s, e) => { lock (changed) changed.Add("C." + e.PropertyName); };
				client.Settings.PropertyChanged += (s, e) => { lock (changed) changed.Add("S." + e.PropertyName); };
				var assigned = new List<RefereeEventArgs>();
				client.Assigned += (s, e) => { lock (assigned) assigned.Add(e); };
				var reset = 0;
				client.ResetRequested += (s, e) => Interlocked.Increment(ref reset);

				client.Connect("127.0.0.1", server.Port, "ANDROID");
				try
				{
					Assert.True(client.IsActive);
					Assert.Equal(PersonFunction.Referee, client.Function);
					Assert.Equal(2, client.Number);
					Assert.Equal(CompetitionType.Powerlifting, client.Competition.Type);
					Assert.Equal("Jan Novak", client.Competition.Competitor);
					Assert.Equal(120.5m, client.Competition.Weight);
					Assert.Equal(MeasureUnit.Kilogram, client.Competition.Unit);
					Assert.True(client.Settings.ColorCards);
					lock (changed) Assert.Contains("C.Competitor", changed);
					lock (changed) Assert.Contains("S.ColorCards", changed);

					Assert.True(client.Send("SIGNAL W"));
					Assert.NotNull(Line(server, "SIGNAL W"));

					server.Broadcast("FUNCTION Timekeeper");
					server.Broadcast("NUMBER 3");
					server.Broadcast("COMPETITION Competitor=Ana Kovac");
					server.Broadcast("SETTINGS RefereeAsTimekeeper=true");
					server.Broadcast("RESET");
					Until(() => reset == 1);
					Assert.Equal(PersonFunction.Timekeeper, client.Function);
					Assert.Equal(3, client.Number);
					Assert.Equal("Ana Kovac", client.Competition.Competitor);
					Assert.True(client.Settings.RefereeAsTimekeeper);
					lock (assigned) Assert.Equal(3, assigned[assigned.Count - 1].Number);
				}
				finally
				{
					client.Disconnect();
				}
				Assert.False(client.IsActive);
				Assert.NotNull(Line(server, "QUIT"));
			}
		}

		[Fact]
		public void DeviceStatusGoesWithHandshakeAndPing()
		{
			using (var server = Server())
			{
				server.AcceptKey("KEY-1");
				var client = new TcpRefereeClient();
				client.RequestingDeviceStatus += (s, e) => { e.BatteryLevel = 55.5f; e.IsLocked = true; };
				client.Connect("127.0.0.1", server.Port, "KEY-1");
				try
				{
					Assert.NotNull(Line(server, "STATUS:55.50,1"));
					Assert.NotNull(server.WaitForLine(l => l == "PING 55.50,1", TimeSpan.FromSeconds(8)));
					Assert.Equal(55.5f, client.BatteryLevel);
					Assert.True(client.IsLocked);
				}
				finally
				{
					client.Disconnect();
				}
			}
		}

		[Fact]
		public void DroppedConnectionIsNoticedAndReconnected()
		{
			using (var server = Server())
			{
				server.AcceptKey("ANDROID");
				var client = new TcpRefereeClient();
				var lost = new ManualResetEventSlim();
				client.Disconnected += (s, e) => lost.Set();
				client.Connect("127.0.0.1", server.Port, "ANDROID");
				try
				{
					server.Drop();
					Assert.True(lost.Wait(Wait));
					Assert.False(client.IsActive);
					Assert.True(client.IsReconnectAllowed);

					server.ClearLines();
					client.Reconnect();
					client.InitializeData(); // as MainActivity does after reconnecting
					Assert.True(client.IsActive);
					Assert.NotNull(Line(server, "MACHINE:"));
					Assert.True(client.Send("SIGNAL R"));
					Assert.NotNull(Line(server, "SIGNAL R"));
				}
				finally
				{
					client.Disconnect();
				}
			}
		}

		[Fact]
		public void CommandRightAfterTheHandshakeAnswerIsKept()
		{
			var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			System.Net.Sockets.Socket socket = null;
			var serve = new Thread(() =>
			{
				socket = listener.AcceptSocket();
				var reader = new System.IO.StreamReader(new System.Net.Sockets.NetworkStream(socket, false));
				while (reader.ReadLine()?.Length > 0) { }
				socket.Send(System.Text.Encoding.ASCII.GetBytes("FUNCTION:Referee\r\n\r\nRESET\r\n")); // one write: answer and a command
			});
			serve.Start();
			var client = new TcpRefereeClient();
			var reset = 0;
			client.ResetRequested += (s, e) => Interlocked.Increment(ref reset);
			try
			{
				client.Connect("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, "ANDROID");
				Assert.Equal(PersonFunction.Referee, client.Function);
				Until(() => reset == 1);
			}
			finally
			{
				client.Disconnect();
				socket?.Close();
				listener.Stop();
			}
		}

		[Fact]
		public void LineBufferJoinsPartialReads()
		{
			var b = new TcpBuffer();
			var data = System.Text.Encoding.UTF8.GetBytes("COMPETITION Competitor=Žan\r\nPING\r");
			b.Write(data, 0, 24); // splits the two bytes of 'Ž'
			Assert.Null(b.ReadLine());
			b.Write(data, 24, data.Length - 24);
			Assert.Equal("COMPETITION Competitor=Žan", b.ReadLine());
			Assert.Null(b.ReadLine());
			b.Write(new byte[] { (byte)'\n' });
			Assert.Equal("PING", b.ReadLine());
			Assert.Equal(0, b.Length);
		}
	}
}
