using System;
using System.Collections.Generic;
using System.Threading;
using Powerlifter.Referees.Network;
using Powerlifter.Results.Propagators;
using SignalStub;
using Xunit;
using static Powerlifter.Tests.RefereeClientTests;
using MessageBuffer = Powerlifter.Results.Propagators.TcpBuffer;

namespace Powerlifter.Tests
{
	// TimeController with a TcpRefereeClient as its propagator (as MainActivity joins them), two referees on one SIGNAL.
	public class TimerEngineTests
	{
		private sealed class Referee : IDisposable
		{
			public readonly TcpRefereeClient Client = new TcpRefereeClient();
			public readonly TimeController Timer = new TimeController();
			public readonly List<string> Events = new List<string>();
			public TimerData Last;

			public Referee(SignalServer server)
			{
				Timer.Propagator = Client;
				Timer.TimerStarted += td => Note("started", td);
				Timer.TimerStopped += td => Note("stopped", td);
				Timer.TimerReseted += td => Note("reset", td);
				Timer.TimerLap += td => Note("lap", td);
				Timer.TimerTick += td => Note("tick", td);
				Client.Connect("127.0.0.1", server.Port, "ANDROID");
				Client.InitializeData();
			}

			private void Note(string what, TimerData td)
			{
				lock (Events) { Events.Add(what); Last = td; }
			}

			public bool Seen(string what)
			{
				lock (Events) return Events.Contains(what);
			}

			public void Dispose()
			{
				Timer.Dispose();
				Client.Disconnect();
			}
		}

		[Fact]
		public void TimerCommandsReachTheOtherReferee()
		{
			using (var server = Server())
			{
				server.AcceptKey("ANDROID");
				using (var keeper = new Referee(server))
				using (var other = new Referee(server))
				{
					// InitializeData took the server's state: a stopped one-minute countdown.
					Assert.Equal(TimeSpan.FromMinutes(1), other.Timer.TimerData.Period);
					Assert.Equal(TimerStatus.Stopped, other.Timer.TimerData.Status);
					Assert.Equal(TimerMode.Countdown, other.Timer.TimerData.Mode);

					keeper.Timer.StartTimer(TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(10));
					Until(() => other.Seen("started"));
					Until(() => other.Seen("tick"));
					var td = other.Timer.TimerData;
					Assert.True(td.IsRunning);
					Assert.InRange(td.Rest.Value, TimeSpan.FromSeconds(45), TimeSpan.FromSeconds(50));

					Assert.NotNull(keeper.Timer.Lap());
					Until(() => other.Seen("lap"));

					keeper.Timer.StopTimer();
					Until(() => other.Seen("stopped"));
					Assert.Equal(TimerStatus.Stopped, other.Timer.TimerData.Status);
					Assert.Equal(keeper.Timer.TimerData.Elapsed, other.Timer.TimerData.Elapsed);

					keeper.Timer.ResetTimer(TimeSpan.FromSeconds(60));
					Until(() => other.Seen("reset"));
					Assert.Equal(TimeSpan.Zero, other.Timer.TimerData.Elapsed);
					Assert.Equal(TimeSpan.FromSeconds(60), other.Timer.TimerData.Rest);
				}
			}
		}

		[Fact]
		public void CountdownTimesOutAndStopwatchCountsUp()
		{
			using (var server = Server())
			{
				server.AcceptKey("ANDROID");
				using (var keeper = new Referee(server))
				using (var other = new Referee(server))
				{
					keeper.Timer.StartTimer(TimeSpan.FromSeconds(1), TimeSpan.FromMilliseconds(800));
					Until(() => { lock (other.Events) return other.Last?.IsTimeout == true; }); // the last tick
					lock (other.Events) Assert.Equal(TimeSpan.Zero, other.Last.Rest);
					Assert.True(other.Timer.TimerData.IsTimeout);

					keeper.Timer.StartTimer(null, TimeSpan.FromSeconds(5));
					Until(() => other.Timer.TimerData.Mode == TimerMode.Stopwatch);
					Until(() => other.Timer.TimerData.Elapsed > TimeSpan.FromSeconds(5.2));
					var td = other.Timer.TimerData;
					Assert.True(td.IsRunning);
					Assert.Null(td.Period);
					Assert.Null(td.Rest);

					// A referee joining now takes the running stopwatch from the server.
					using (var late = new Referee(server))
					{
						td = late.Timer.TimerData;
						Assert.True(td.IsRunning);
						Assert.Equal(TimerMode.Stopwatch, td.Mode);
						Assert.InRange(td.Elapsed, TimeSpan.FromSeconds(5.2), TimeSpan.FromSeconds(15));
						Until(() => late.Seen("tick"));
					}
				}
			}
		}

		[Fact]
		public void SynchTimeAnswerGivesOffset()
		{
			using (var server = Server())
			{
				server.AcceptKey("ANDROID");
				using (var r = new Referee(server))
				{
					TimeSynchData synch = null;
					var got = new ManualResetEventSlim();
					((IPropagator)r.Client).NewMessage += (p, m) =>
					{
						if (m.Type == PropagatorMessageType.TimeSynch) { synch = (TimeSynchData)m.Data; got.Set(); }
					};
					r.Client.SynchTime();
					Assert.True(got.Wait(Wait));
					Assert.NotNull(synch.T1);
					Assert.NotNull(synch.T2);
					Assert.True(synch.T3 >= synch.T1);
					Assert.InRange(synch.Diff.Value.Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(1));
					// Same machine (loopback): the controller needs no synch and keeps its own clock.
					Assert.Null(r.Timer.SynchData);
				}
			}
		}

		[Fact]
		public void ServerTimerLineWithAndWithoutModeField()
		{
			using (var server = Server())
			{
				server.AcceptKey("ANDROID");
				using (var r = new Referee(server))
				{
					var now = DateTime.Now.Ticks;
					server.Broadcast("TIMER STOP," + now + ",,30000000,,1,2");
					Until(() => r.Seen("stopped"));
					Assert.Equal(TimerMode.Stopwatch, r.Timer.TimerData.Mode);
					Assert.Equal(TimeSpan.FromSeconds(3), r.Timer.TimerData.Elapsed);

					server.Broadcast("TIMER RESET," + now + ",600000000,0,600000000,1");
					Until(() => r.Seen("reset"));
					Assert.Equal(TimerMode.Countdown, r.Timer.TimerData.Mode);
					Assert.Equal(TimeSpan.FromMinutes(1), r.Timer.TimerData.Rest);
				}
			}
		}

		[Fact]
		public void MessageBufferJoinsPartialReads()
		{
			var b = new MessageBuffer();
			var wire = new List<byte>(MessageBuffer.WrapMessageData(new byte[] { 1, 2, 3 }));
			wire.AddRange(MessageBuffer.WrapMessageData(new byte[] { 4 }));
			var data = wire.ToArray();
			b.Write(data, 0, 5); // inside the header
			Assert.Null(b.GetMessageData());
			b.Write(data, 5, 4); // inside the body
			Assert.Null(b.GetMessageData());
			b.Write(data, 9, data.Length - 9);
			Assert.Equal(new byte[] { 1, 2, 3 }, b.GetMessageData());
			Assert.Equal(new byte[] { 4 }, b.GetMessageData());
			Assert.Null(b.GetMessageData());
			Assert.Equal(0, b.Length);
		}
	}
}
