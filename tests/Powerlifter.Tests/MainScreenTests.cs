using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android;
using Android.Preferences;
using Android.Widget;
using Device;
using PowerSIGNAL;
using SignalStub;
using Xunit;

namespace Powerlifter.Tests
{
	/// <summary>
	/// The main screen's jobs (scan, connect, assignment, decisions, timer, pole dance, reconnect,
	/// device status, back): MainActivity on the device stand-in against the SIGNAL stand-in on 127.0.0.1:9125.
	/// Jobs behind the licence check start with the test's own <c>AcceptKey("ANDROID")</c> (the key sent without a licence).
	/// </summary>
	[Collection("Device")]
	public class MainScreenTests : IDisposable
	{
		const string Machine = "SIGNAL-TEST";
		SignalServer m_Server;
		DeviceHost m_Host;
		string m_Data;

		public void Dispose()
		{
			try { m_Host?.Dispose(); }
			finally
			{
				m_Server?.Dispose();
				try { Directory.Delete(m_Data, true); } catch (Exception) { }
			}
		}

		// ---- helpers ----

		/// <summary>Options: "Prop=Value" items separated by ';' for the COMPETITION.* and SETTINGS.* lines of the handshake.</summary>
		static SignalServerOptions Options(string function, string competition = null, string settings = null)
		{
			var o = new SignalServerOptions { MachineName = Machine, Function = function, Number = "1", Log = null };
			void Add(List<KeyValuePair<string, string>> list, string items)
			{
				foreach (string p in (items ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					list.Add(new KeyValuePair<string, string>(p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1)));
			}
			Add(o.Competition, competition);
			Add(o.Settings, settings);
			return o;
		}

		SignalServer Serve(SignalServerOptions options, bool accept = true)
		{
			m_Server?.Dispose();
			m_Server = new SignalServer(options);
			if (accept)
				m_Server.AcceptKey("ANDROID");
			m_Server.Start();
			return m_Server;
		}

		DeviceHost App(string prefs = null, int battery = 100, bool locked = false)
		{
			m_Data = Path.Combine(Path.GetTempPath(), "powersignal-main-" + Guid.NewGuid().ToString("N"));
			if (prefs != null)
			{
				Directory.CreateDirectory(Path.Combine(m_Data, "shared_prefs"));
				File.WriteAllText(Path.Combine(m_Data, "shared_prefs", "cz.powerlifter.powersignal_preferences.xml"), "<map>" + prefs + "</map>");
			}
			DeviceSettings.DataFolder = m_Data;
			DeviceSettings.IpAddress = "127.0.0.1";
			DeviceSettings.BatteryLevel = battery;
			DeviceSettings.Locked = locked;
			return m_Host = new DeviceHost(typeof(MainActivity).Assembly);
		}

		/// <summary>Server accepting the key, app started: the scan finds the server and autoconnects; waits for the end of the connect.</summary>
		void Connected(string function, string competition = null, string settings = null, int battery = 100, bool locked = false)
		{
			Serve(Options(function, competition, settings));
			App(battery: battery, locked: locked);
			Assert.NotNull(Line("TIMER SYNCH,"));
			Thread.Sleep(300); // the connect's last step is posted to the UI thread right after TIMER SYNCH
			m_Host.WaitIdle();
			Assert.True(Visible("pnlCompetition") && !Visible("pnlConnection"), m_Host.Screen());
		}

		static bool Until(Func<bool> condition, double seconds = 8)
		{
			var end = DateTime.UtcNow.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.UtcNow > end)
					return false;
				Thread.Sleep(50);
			}
			return true;
		}

		string Line(string start, double seconds = 5) => m_Server.WaitForLine(l => l.StartsWith(start), TimeSpan.FromSeconds(seconds));

		bool Visible(string view) => m_Host.Find(view) != null;

		string Text(string view) => (m_Host.Find(view) as TextView)?.Text;

		string HostField()
		{
			string text = null;
			m_Host.RunOnUi(() => text = m_Host.Top.FindViewById<EditText>(PowerSIGNAL.Resource.Id.edtHost).Text);
			return text;
		}

		void Tap(params string[] views)
		{
			foreach (string view in views)
				m_Host.Tap(view);
		}

		void AssertUntil(Func<bool> condition, double seconds = 5) => Assert.True(Until(condition, seconds), m_Host.Screen());

		// ---- one test per job ----

		[Fact]
		public void Scan_FindsNothingWithoutServer_ThenScanButtonFillsHostAndAutoconnects()
		{
			App();
			Thread.Sleep(1700); // the ping waits at most 1.5 s for an answer
			Assert.Equal("", HostField());
			Assert.True(Visible("pnlConnection") && !m_Host.Screen().Contains("[dialog]"), m_Host.Screen());

			Serve(Options("Referee"));
			m_Host.Tap("btnScan");
			AssertUntil(() => HostField() == Machine);
			Assert.NotNull(Line("LICENSE:ANDROID"));
			AssertUntil(() => Visible("pnlCompetition") && !Visible("pnlConnection"));
		}

		[Fact]
		public void Connect_ByHostField_SendsKeyInitialisesTimerAndShowsCompetition()
		{
			Serve(Options("Referee"));
			App("<boolean name=\"autoconnect\" value=\"false\" />");
			m_Host.Type("edtHost", "127.0.0.1");
			m_Host.Tap("btnConnect");
			Assert.NotNull(Line("LICENSE:ANDROID"));
			Assert.NotNull(Line("TIMER INIT"));
			Assert.NotNull(Line("TIMER SYNCH,"));
			AssertUntil(() => Visible("pnlCompetition") && !Visible("pnlConnection"));
			Assert.Null(m_Host.Crash);
		}

		[Fact]
		public void Assignment_AndCompetitionInfo_ChangeLabelsAndButtons()
		{
			Connected("Referee", "Type=Powerlifting;Rules=IPF;Competitor=Novak Jan;Weight=120.5");
			Assert.Equal("R", Text("lblFunctionShort"));
			Assert.Equal("NOVAK Jan", Text("lblCompetitor"));
			Assert.Equal("120.5", Text("lblWeight"));
			Assert.True(Visible("btnYellow") && Visible("btnBlue") && Visible("btnTimerUni2"), m_Host.Screen());

			m_Server.Broadcast("COMPETITION Competitor=");
			m_Server.Broadcast("COMPETITION Weight=142.5");
			AssertUntil(() => Text("lblCompetitor") == "No current lifter" && Text("lblWeight") == "142.5");
			m_Server.Broadcast("SETTINGS PointsForTechnique=true");
			AssertUntil(() => Visible("btnWhite4") && Visible("btnWhite1") && Text("btnWhite") == "5");
			m_Server.Broadcast("COMPETITION Repetitions=true");
			AssertUntil(() => Text("btnWhite") == "+1" && Text("btnBlue") == "Done" && !Visible("btnWhite4"));
			m_Server.Broadcast("FUNCTION Timekeeper");
			AssertUntil(() => Text("lblFunctionShort") == "T" && Visible("btnTimerStart") && !Visible("btnWhite"));
			m_Server.Broadcast("COMPETITION Type=PoleDance");
			AssertUntil(() => Visible("pnlPoleDance") && !Visible("pnlButtons"));
		}

		[Fact]
		public void Decisions_SendSignalsAndVibrateForPreferenceMs()
		{
			Connected("Referee", "Type=Powerlifting;Rules=IPF");
			int count = Android.OS.Vibrator.VibrationCount;
			foreach (var (button, line) in new[] { ("btnWhite", "SIGNAL W"), ("btnRed", "SIGNAL R"), ("btnYellow", "SIGNAL Y"), ("btnBlue", "SIGNAL B") })
			{
				m_Host.Tap(button);
				Assert.Equal(line, m_Server.WaitForLine(l => l == line, TimeSpan.FromSeconds(5)));
			}
			Assert.Equal(count + 4, Android.OS.Vibrator.VibrationCount);
			Assert.Equal(80, Android.OS.Vibrator.LastVibrationMs);

			m_Host.RunOnUi(() => PreferenceManager.GetDefaultSharedPreferences(m_Host.Top).Edit().PutString("vibration_ms", "150").Commit());
			m_Server.Broadcast("SETTINGS PointsForTechnique=true");
			AssertUntil(() => Visible("btnWhite4"));
			Tap("btnWhite4", "btnWhite1", "btnWhite");
			foreach (string line in new[] { "SIGNAL W,4", "SIGNAL W,1", "SIGNAL W,5" })
				Assert.Equal(line, m_Server.WaitForLine(l => l == line, TimeSpan.FromSeconds(5)));
			Assert.Equal(150, Android.OS.Vibrator.LastVibrationMs);
		}

		[Fact]
		public void Timer_AsTimekeeper_StartStopResetLapAndServerCommands()
		{
			Connected("Timekeeper", "Type=Powerlifting");
			Assert.Equal("1:00", Text("lblPeriod"));
			m_Host.Tap("btnTimerStart");
			Assert.NotNull(Line("TIMER START,"));
			AssertUntil(() => Text("lblPeriod") == "0:59");
			m_Host.Tap("btnTimerStop");
			Assert.NotNull(Line("TIMER STOP,"));
			Assert.Equal("Reset", Text("btnTimerUni1"));
			m_Host.Tap("btnTimerUni1");
			Assert.NotNull(Line("TIMER RESET,"));
			AssertUntil(() => Text("lblPeriod") == "1:00");

			// from the server: a 1 s countdown runs out (red), then a stopped stopwatch
			m_Server.Broadcast("TIMER START,,10000000,0,10000000,2,1");
			AssertUntil(() => Text("lblPeriod") == "0:00" && m_Host.Screen().Contains("lblPeriod TextView \"0:00\" fg=#FFFF0000"));
			m_Server.Broadcast("TIMER RESET,,,0,,1,2");
			AssertUntil(() => Text("lblPeriod") == "0:00.00");
			m_Host.Tap("btnTimerStart");
			Assert.NotNull(m_Server.WaitForLine(l => l.StartsWith("TIMER START,") && l.EndsWith(",2,2"), TimeSpan.FromSeconds(5)));
			AssertUntil(() => Text("btnTimerStart") == "Mezičas" && Text("lblPeriod") != "0:00.00");
			m_Host.Tap("btnTimerStart");
			Assert.NotNull(Line("TIMER LAP,"));
		}

		[Fact]
		public void PoleDance_PointsSumSendResetAndStart()
		{
			Connected("Referee", "Type=PoleDance");
			Assert.True(Visible("pnlPoleDance_5[8]") && Visible("btnPoleDance_Start") && !Visible("btnPoleDance_Send"), m_Host.Screen());
			m_Host.Tap("btnPoleDance_Start");
			Assert.EndsWith(",2,2", m_Server.WaitForLine(l => l.StartsWith("TIMER START,"), TimeSpan.FromSeconds(5)));
			AssertUntil(() => Text("lblPeriod") != "0:00.0" && Text("lblPeriod").StartsWith("0:0"));
			m_Server.Broadcast("TIMER RESET,,,0,,1,2"); // the shot clock back at zero: Start again
			AssertUntil(() => Visible("btnPoleDance_Start"));

			// buttons: -3 0 1 2 3 4 5 6 at [1]..[8]; points picked before Start turn Start into Send
			Tap("pnlPoleDance_1[2]", "pnlPoleDance_2[8]", "pnlPoleDance_3[1]", "pnlPoleDance_4[5]");
			Assert.Equal("6", Text("lblWeight"));
			Assert.True(Visible("btnPoleDance_Send") && !m_Host.Find("btnPoleDance_Send").Enabled, m_Host.Screen());
			int count = Android.OS.Vibrator.VibrationCount;
			Tap("pnlPoleDance_5[6]", "btnPoleDance_Send");
			Assert.Equal("10", Text("lblWeight"));
			Assert.NotNull(m_Server.WaitForLine(l => l == "SIGNAL ,10,1:0,2:6,3:-3,4:3,5:4", TimeSpan.FromSeconds(5)));
			Assert.Equal(count + 1, Android.OS.Vibrator.VibrationCount);
			m_Host.Tap("btnPoleDance_Reset");
			Assert.Equal("?", Text("lblWeight"));
			Assert.True(Visible("btnPoleDance_Start") && !Visible("btnPoleDance_Send"), m_Host.Screen());
		}

		[Fact]
		public void Reconnect_ShowsAttemptsAndConnectsWhenServerIsBack()
		{
			var options = Options("Referee", "Type=Powerlifting");
			Connected("Referee", "Type=Powerlifting");
			m_Server.Drop();
			AssertUntil(() => Visible("pnlConnection"));
			m_Server.Stop();
			AssertUntil(() => (Text("lblStatus") ?? "").StartsWith("reconnect "), 10);
			Serve(options);
			Assert.NotNull(Line("LICENSE:ANDROID", 10));
			AssertUntil(() => Visible("pnlCompetition") && !Visible("pnlConnection"));
		}

		[Fact]
		public void DeviceStatus_BatteryAndLockTravelWithHandshakeAndPing()
		{
			Connected("Referee", battery: 42, locked: true);
			Assert.NotNull(Line("STATUS:42.00,1"));
			Assert.NotNull(Line("PING 42.00,1", 10));
		}

		[Fact]
		public void Back_WhileConnected_StayKeepsLeaveQuits()
		{
			Connected("Referee");
			m_Host.Back();
			Assert.Contains("[dialog] Quit", m_Host.Screen());
			m_Host.Press("No");
			Assert.True(Visible("pnlCompetition") && !m_Host.Screen().Contains("[dialog]"), m_Host.Screen());
			m_Host.Back();
			m_Host.Press("Quit");
			Assert.NotNull(Line("QUIT"));
			Assert.Null(m_Host.Top);
		}

		// ---- branches and error paths ----

		[Fact]
		public void Back_WhileNotConnected_ClosesAtOnce()
		{
			App();
			m_Host.Back();
			Assert.Null(m_Host.Top);
		}

		[Fact]
		public void Scan_WithAutoconnectOff_OnlyFillsHost()
		{
			Serve(Options("Referee"));
			App("<boolean name=\"autoconnect\" value=\"false\" />");
			AssertUntil(() => HostField() == Machine);
			Thread.Sleep(500);
			Assert.DoesNotContain(m_Server.Lines, l => l.StartsWith("MACHINE:"));
			Assert.True(Visible("pnlConnection"));
		}

		[Fact]
		public void Connect_RefusedLicence_OffersBuyScreen()
		{
			Serve(Options("Referee"), accept: false);
			App();
			AssertUntil(() => m_Host.Screen().Contains("[dialog] Licence required"));
			Assert.NotNull(Line("LICENSE:ANDROID"));
			m_Host.Press("Buy");
			AssertUntil(() => m_Host.Top?.GetType().Name == "BuyActivity");
		}

		[Theory]
		[InlineData("127.0.0.1", "Connection refused")] // nothing listens
		[InlineData("no..such", "no..such")] // does not resolve (refused before any DNS query)
		public void Connect_BadHost_ShowsErrorDialogWithMessage(string host, string message)
		{
			App();
			m_Host.Type("edtHost", host);
			m_Host.Tap("btnConnect");
			AssertUntil(() => m_Host.Screen().Contains("[dialog] Error"));
			Assert.Contains(message, m_Host.Screen());
			Assert.Contains("pnlConnection", m_Host.Screen()); // under the dialog
		}

		[Fact]
		public void Decision_AfterDrop_ReconnectsBeforeSending_FailedSendShowsErrorInStatus()
		{
			Connected("Referee", "Type=Powerlifting;Rules=IPF");
			m_Server.Drop();
			AssertUntil(() => Visible("pnlConnection"));
			m_Host.Tap("btnWhite");
			Assert.NotNull(Line("SIGNAL W"));
			m_Server.Drop();
			AssertUntil(() => Visible("pnlConnection"));
			m_Server.Stop();
			int count = Android.OS.Vibrator.VibrationCount;
			m_Host.Tap("btnWhite");
			AssertUntil(() => Text("lblStatus") == "ERROR: The signal was not sent."); // after the reconnect attempt
			Assert.Equal(count, Android.OS.Vibrator.VibrationCount);
		}

		[Fact]
		public void Timer_RefereeAsTimekeeper_OneButtonStartsAndStops()
		{
			Connected("Referee", "Type=Powerlifting;Rules=IPF");
			Assert.Equal("Start", Text("btnTimerUni2"));
			m_Host.Tap("btnTimerUni2");
			Assert.NotNull(Line("TIMER START,"));
			AssertUntil(() => Text("btnTimerUni2") == "Stop");
			m_Host.Tap("btnTimerUni2");
			Assert.NotNull(Line("TIMER STOP,"));
			AssertUntil(() => Text("btnTimerUni2") == "Start");
		}
	}
}
