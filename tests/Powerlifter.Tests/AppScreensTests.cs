using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Android;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Device;
using PowerSIGNAL;
using SignalStub;
using Xamarin.InAppBilling;
using Xunit;

namespace Powerlifter.Tests
{
	/// <summary>The app's start, menu, language, Settings, About and Buy screens on the device stand-in.</summary>
	[Collection("Device")]
	public sealed class AppScreensTests : IDisposable
	{
		readonly string m_Locale = DeviceSettings.Locale, m_Hostname = DeviceSettings.Hostname, m_Data = DeviceSettings.DataFolder;
		readonly int m_Sdk = DeviceSettings.SdkLevel;
		DeviceHost m_Host;
		SignalServer m_Server;

		/// <summary>Launches the app on a device with these facts and fresh data; the files folder can be filled first.</summary>
		DeviceHost Start(string locale = "en-US", int sdk = 28, Action<string> files = null)
		{
			m_Host?.Dispose();
			DeviceSettings.Locale = locale;
			DeviceSettings.SdkLevel = sdk;
			DeviceSettings.DataFolder = Path.Combine(Path.GetTempPath(), "ps-screens-" + Guid.NewGuid().ToString("N"));
			files?.Invoke(Directory.CreateDirectory(Path.Combine(DeviceSettings.DataFolder, "files")).FullName);
			return m_Host = new DeviceHost(typeof(MainActivity).Assembly);
		}

		public void Dispose()
		{
			m_Host?.Dispose();
			m_Server?.Dispose();
			Assert.Null(m_Host?.Crash);
			if (Directory.Exists(DeviceSettings.DataFolder) && DeviceSettings.DataFolder != m_Data)
				Directory.Delete(DeviceSettings.DataFolder, true);
			DeviceSettings.Locale = m_Locale;
			DeviceSettings.SdkLevel = m_Sdk;
			DeviceSettings.Hostname = m_Hostname;
			DeviceSettings.DataFolder = m_Data;
		}

		static void WaitFor(Func<bool> condition, string what)
		{
			for (var end = DateTime.UtcNow.AddSeconds(15); !condition(); Thread.Sleep(50))
				Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what);
		}

		string Text(string view) => ((TextView)m_Host.Find(view))?.Text;

		View ById(int id)
		{
			View v = null;
			m_Host.RunOnUi(() => v = m_Host.Top.FindViewById(id));
			return v;
		}

		// 1. Start
		[Fact]
		public void StartShowsTheConnectionPanelWithDefaultsAndLoadsNoLicence()
		{
			string junk = null;
			var host = Start(files: dir => File.WriteAllText(junk = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "Licenses")).FullName, "junk.lic"), "not a licence"));

			Assert.IsType<MainActivity>(host.Top);
			Assert.NotNull(host.Find("edtHost"));
			Assert.Equal("Scan", Text("btnScan"));
			Assert.Equal("Connect", Text("btnConnect"));
			Assert.Equal("Not connected", Text("lblStatus"));
			var competition = (ViewGroup)ById(PowerSIGNAL.Resource.Id.pnlCompetition); // hidden until connected
			Assert.Equal(1, competition.ChildCount);
			Assert.NotNull(competition.GetChildAt(0).FindViewById(PowerSIGNAL.Resource.Id.lblCompetitor));

			var prefs = PreferenceManager.GetDefaultSharedPreferences(host.Top);
			Assert.Equal("0", prefs.GetString("orientation", null));
			Assert.True(prefs.GetBoolean("vibration", false));
			Assert.Equal("80", prefs.GetString("vibration_ms", null));
			Assert.Equal("", prefs.GetString("hostname", null));
			Assert.True(prefs.GetBoolean("autoconnect", false));
			Assert.False(File.Exists(junk)); // the stored licence did not load: removed
		}

		// 15. Menu
		[Fact]
		public void MenuOpensBuySettingsAndAboutAndBackReturns()
		{
			var host = Start();
			foreach (var (item, screen) in new[] { ("MainMenu_buy", typeof(BuyActivity)), ("MainMenu_settings", typeof(SettingsActivity)), ("MainMenu_about", typeof(AboutActivity)) })
			{
				host.Menu(item);
				Assert.IsType(screen, host.Top);
				host.Back();
				Assert.IsType<MainActivity>(host.Top);
			}
			host.Menu("Settings");
			host.Menu("home");
			Assert.IsType<MainActivity>(host.Top);
		}

		// 16. Language
		[Fact]
		public void UiAndRuntimeCulturesFollowTheDeviceLocale()
		{
			// The first start in this process reads the test host's installed culture (Device.exe makes it the device's);
			// after it each start follows the device locale as it is then, as the app does when the system language changed.
			Start();
			// the screen's texts (values-cs, values-sk) and the library's (Messages satellites) follow the UI culture; others fall back to English
			foreach (var (locale, ui, runtime, connect, lifter) in new[] { ("cs-CZ", "cs-CZ", "cs-CZ", "Připojit", "Žádný aktuální závodník"), ("sk-SK", "sk-SK", "sk-SK", "Pripojiť", "Žiadny aktuálny pretekár"), ("en-US", "en-US", "en-US", "Connect", "No current lifter"), ("ja-JP", "en-US", "en-US", "Connect", "No current lifter"), ("de-AT", "en-US", "de-DE", "Connect", "No current lifter") })
			{
				var host = Start(locale);
				string[] cultures = null;
				host.RunOnUi(() => cultures = new[] { Thread.CurrentThread.CurrentUICulture.Name, Thread.CurrentThread.CurrentCulture.Name, Java.Util.Locale.Default.ToString(), Powerlifter.Properties.Messages.NoCurrentLifter });
				Assert.Equal(new[] { ui, runtime, ui.Replace('-', '_'), lifter }, cultures);
				Assert.Equal(connect, Text("btnConnect"));
			}
		}

		// 11. Settings
		[Fact]
		public void SettingsShowSummariesAndPersistChanges()
		{
			DeviceSettings.Hostname = "phone-7";
			var host = Start();
			host.Menu("MainMenu_settings");
			Assert.IsType<SettingsActivity>(host.Top);
			Assert.Equal("Screen orientation\nScreen orientation: Automatic", Text("orientation"));
			Assert.Equal("Vibration length (ms)\nVibrate for 80 ms", Text("vibration_ms"));
			Assert.Equal("Device name\nName shown in SIGNAL: phone-7", Text("hostname"));
			Assert.Equal("Connect automatically\nConnect to the first SIGNAL found", Text("autoconnect"));

			host.Tap("orientation");
			host.Press("Landscape");
			Assert.Contains("(SettingsActivity) landscape", host.Screen());
			Assert.Equal("Screen orientation\nScreen orientation: Landscape", Text("orientation"));
			host.Tap("vibration");
			Assert.False(host.Find("vibration_ms").Enabled);
			host.Tap("hostname");
			host.Type("edit", "judge-1");
			host.Press("OK");
			Assert.Equal("Device name\nName shown in SIGNAL: judge-1", Text("hostname"));
			host.Tap("hostname");
			host.Type("edit", "");
			host.Press("OK");
			Assert.Equal("Device name\nName shown in SIGNAL: phone-7", Text("hostname"));

			string prefs = File.ReadAllText(Path.Combine(DeviceSettings.DataFolder, "shared_prefs", "cz.powerlifter.powersignal_preferences.xml"));
			Assert.Contains("<string name=\"orientation\">2</string>", prefs);
			Assert.Contains("<boolean name=\"vibration\" value=\"false\" />", prefs);
			host.Back();
			Assert.Contains("(MainActivity) landscape", host.Screen());

			// narrow screen: the summaries are the bare values
			int width = DeviceSettings.ScreenWidth;
			DeviceSettings.ScreenWidth = 600;
			try
			{
				host = Start();
				host.Menu("MainMenu_settings");
				Assert.Equal("Vibration length (ms)\n80 ms", Text("vibration_ms"));
				Assert.Equal("Device name\nphone-7", Text("hostname"));
			}
			finally { DeviceSettings.ScreenWidth = width; }
		}

		// 11. Settings while connected (behind the licence check); 14. with no licence the key sent is ANDROID
		[Fact]
		public void ConnectedHostnameChangeRenamesTheDeviceAndVibrationFollowsItsSetting()
		{
			string judge = "judge-1";
			bool Got(string line) => m_Server.WaitForLine(l => l == line, TimeSpan.FromSeconds(5)) != null;
			m_Server = new SignalServer(new SignalServerOptions { Function = "Referee", Log = null });
			m_Server.AcceptKey("ANDROID");
			m_Server.Start();
			var host = Start(); // the scan finds SIGNAL and connects
			Assert.True(Got("LICENSE:ANDROID"));
			WaitFor(() => host.Find("pnlConnection") == null && host.Find("btnWhite").Enabled, "the connection");

			int count = Android.OS.Vibrator.VibrationCount;
			host.Tap("btnWhite");
			Assert.True(Got("SIGNAL W"));
			Assert.Equal(count + 1, Android.OS.Vibrator.VibrationCount);
			Assert.Equal(80, Android.OS.Vibrator.LastVibrationMs);

			host.Menu("MainMenu_settings");
			host.Tap("vibration");
			host.Tap("hostname");
			host.Type("edit", judge);
			host.Press("OK");
			Assert.True(Got("CHANGE MACHINE, " + judge));
			host.Back();
			host.Tap("btnRed");
			Assert.True(Got("SIGNAL R"));
			Assert.Equal(count + 1, Android.OS.Vibrator.VibrationCount);
		}

		// 12. About
		[Fact]
		public void AboutShowsTheVersionAndNoLicence()
		{
			var host = Start();
			host.Menu("MainMenu_about");
			Assert.Equal("1.0", Text("lblAppVersion"));
			Assert.Contains("lblLicenseName TextView \"No licence\" fg=#FF808080", host.Screen());
			Assert.Equal("The connection needs a licence. You can buy one on the Buy screen.", Text("lblLicenseInfo"));
		}

		// 13. Buy
		[Fact]
		public void BuyShowsTheUnpaidStoreAndATrialRequestEndsInItsMessage()
		{
			var host = Start();
			host.Menu("MainMenu_buy");
			Assert.IsType<BuyActivity>(host.Top);
			Assert.Null(host.Find("lblStatus")); // billing connected
			foreach (string price in new[] { "lblLicenseFullPrice", "lblLicenseYearPrice", "lblLicenseWeekPrice" })
				Assert.Equal("Loading...", Text(price)); // the store lists no product: the prices are left as they are
			foreach (string hidden in new[] { "btnLicenseFullBuy", "btnLicenseYearBuy", "btnLicenseWeekBuy", "lblLicenseFullOk", "lblLicenseYearOk", "lblLicenseWeekOk", "pnlLicenseDay" })
				Assert.Null(host.Find(hidden));
			Assert.Equal("Unavailable", ((TextView)ById(PowerSIGNAL.Resource.Id.lblLicenseDayPrice)).Text); // no ad loaded
			Assert.Equal("Free of charge", Text("lblLicenseTrialPrice"));

			host.Tap("btnLicenseTrialRequest"); // no account on the device: the chooser comes back cancelled
			Assert.Contains("[toast] An account is needed to issue the licence.", host.Screen());
			Assert.Equal("Request", Text("btnLicenseTrialRequest"));

			host = Start(sdk: 24); // before Android 8 the request goes out without an account, and fails without the public key
			host.Menu("MainMenu_buy");
			host.Tap("btnLicenseTrialRequest");
			WaitFor(() => host.Screen().Contains("[dialog] Error\n  The trial licence is not available."), "the error dialog");
			host.Press("OK");
			Assert.Equal("Free of charge", Text("lblLicenseTrialPrice"));
			Assert.False(Directory.Exists(Path.Combine(DeviceSettings.DataFolder, "files", "Licenses")));
		}

		[Fact]
		public void BuyShowsABillingErrorAsUnavailableOrItsMessage()
		{
			var host = Start();
			host.Menu("MainMenu_buy");
			var billing = typeof(BuyActivity).GetField("m_Billing", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host.Top);
			var raise = (Action<InAppBillingErrorType, string>)billing.GetType().GetField("OnInAppBillingError", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(billing);
			host.RunOnUi(() => raise(InAppBillingErrorType.BillingNotSupported, "billing v3 missing"));
			Assert.Equal("Purchases are not available.", Text("lblStatus"));
			host.RunOnUi(() => raise(InAppBillingErrorType.Unknown, "service died"));
			Assert.Equal("service died", Text("lblStatus"));
		}
	}
}
