// Stand-in for an Android phone running PowerSIGNAL: the device's facts come from the options, the
// app is driven by typed commands, and the screen is printed after each one.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Android;

namespace Device
{
	static class Program
	{
		const string Usage =
			"usage: mono Device.exe [--app PowerSIGNAL.dll] [--ip 127.0.0.1] [--hostname android-device] [--model \"Stand-in Phone\"]\n" +
			"       [--sdk 28] [--locale en-US] [--screen 1080x1920] [--battery 100] [--locked] [--data /tmp/powersignal-device]";
		const string Commands =
			"commands: tap <view> | type <view> <text> | press <dialog button text or number> | menu <item> | back | rotate | show | help | quit";

		static int Main(string[] args)
		{
			string app = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "PowerSIGNAL", "bin", "Debug", "net48", "PowerSIGNAL.dll");
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
					switch (args[i])
					{
						case "--help":
							Console.WriteLine(Usage + "\n" + Commands);
							return 0;
						case "--app": app = Next(); break;
						case "--ip": DeviceSettings.IpAddress = Next(); break;
						case "--hostname": DeviceSettings.Hostname = Next(); break;
						case "--model": DeviceSettings.Model = Next(); break;
						case "--sdk": DeviceSettings.SdkLevel = int.Parse(Next()); break;
						case "--locale": DeviceSettings.Locale = Next(); break;
						case "--battery": DeviceSettings.BatteryLevel = int.Parse(Next()); break;
						case "--locked": DeviceSettings.Locked = true; break;
						case "--data": DeviceSettings.DataFolder = Next(); break;
						case "--screen":
							string[] size = Next().Split('x');
							DeviceSettings.ScreenWidth = int.Parse(size[0]);
							DeviceSettings.ScreenHeight = int.Parse(size[1]);
							break;
						default: throw new ArgumentException("unknown option " + args[i]);
					}
				}
				// Xamarin.Android starts Mono with LANG set to the device's locale: it is the process' installed culture (Mono keeps it here)
				typeof(CultureInfo).GetField("default_current_culture", BindingFlags.Static | BindingFlags.NonPublic)
					?.SetValue(null, CultureInfo.ReadOnly(CultureInfo.CreateSpecificCulture(DeviceSettings.Locale)));
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine(e.Message + "\n" + Usage);
				return 2;
			}

			var host = new DeviceHost(Path.GetFullPath(app));
			Console.WriteLine(Commands);
			Console.Write(host.Screen());
			string line;
			while (host.Top != null && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 2);
				string rest = words.Length > 1 ? words[1].Trim() : "";
				if (words[0] == "quit")
					break;
				try
				{
					switch (words[0])
					{
						case "": continue;
						case "tap": host.Tap(rest); break;
						case "type":
							string[] parts = rest.Split(new[] { ' ' }, 2);
							host.Type(parts[0], parts.Length > 1 ? parts[1] : "");
							break;
						case "press": host.Press(rest); break;
						case "menu": host.Menu(rest); break;
						case "back": host.Back(); break;
						case "rotate": host.Rotate(); break;
						case "show": host.WaitIdle(); break;
						default: Console.WriteLine(Commands); continue;
					}
				}
				catch (Exception e) when (!(e is OutOfMemoryException))
				{
					Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
				}
				Console.Write(host.Screen());
			}
			host.Dispose();
			Environment.Exit(0); // the app's own threads (scan, licences, network) end with the process, as on a phone
			return 0;
		}
	}
}
