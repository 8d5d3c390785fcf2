// Stand-in for the Android device: the facts that a real phone reports (model, SDK level,
// hostname, locale, IP address, battery, lock state, screen, data folder) are plain settings
// here, set by the device stand-in (stubs/Device) from its options.
namespace Android
{
	public static class DeviceSettings
	{
		public static string Hostname = "android-device";
		public static string Model = "Stand-in Phone";
		public static int SdkLevel = 28;
		public static string Release = "9";
		public static string Codename = "REL";
		public static string Locale = "en-US";
		public static string IpAddress = "127.0.0.1";
		public static int BatteryLevel = 100;
		public static bool Locked = false;
		public static int ScreenWidth = 1080;
		public static int ScreenHeight = 1920;
		public static string AndroidId = "0123456789abcdef";
		public static string DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "powersignal-device");
	}
}
