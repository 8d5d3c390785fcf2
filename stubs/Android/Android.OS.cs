// Stand-in for Xamarin.Android's Android.OS namespace (Mono.Android): only the members the project calls.
using System;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		Base = 1, Honeycomb = 11, IceCreamSandwich = 14, JellyBean = 16, JellyBeanMr1 = 17, Kitkat = 19,
		Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30
	}

	public static class Build
	{
		public static string Model => DeviceSettings.Model;

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => (BuildVersionCodes)DeviceSettings.SdkLevel;
			public static string Release => DeviceSettings.Release;
			public static string Codename => DeviceSettings.Codename;
		}
	}

	public class VibrationEffect : Java.Lang.Object
	{
		public long Milliseconds { get; private set; }
		public int Amplitude { get; private set; }

		public static VibrationEffect CreateOneShot(long milliseconds, int amplitude)
			=> new VibrationEffect { Milliseconds = milliseconds, Amplitude = amplitude };
	}

	/// <summary>The device's vibrator: it records each vibration instead of shaking a phone.</summary>
	public class Vibrator : Java.Lang.Object
	{
		public static long LastVibrationMs { get; private set; }
		public static int VibrationCount { get; private set; }

		public bool HasVibrator => true;

		public void Vibrate(long milliseconds)
		{
			LastVibrationMs = milliseconds;
			VibrationCount++;
			Console.WriteLine("[device] vibrate " + milliseconds + " ms");
		}

		public void Vibrate(VibrationEffect effect) => Vibrate(effect.Milliseconds);
	}

	/// <summary>Saved instance state; the app keeps nothing in it.</summary>
	public class Bundle : Java.Lang.Object
	{
	}

	public interface IBinder
	{
	}

	/// <summary>A window's token.</summary>
	public class Binder : Java.Lang.Object, IBinder
	{
	}

	public static class BatteryManager
	{
		public const string ExtraLevel = "level";
		public const string ExtraScale = "scale";
	}

	/// <summary>The screen is on and taking input while the device is not locked (DeviceSettings.Locked).</summary>
	public class PowerManager : Java.Lang.Object
	{
		public bool IsInteractive => !DeviceSettings.Locked;
		public bool IsScreenOn => !DeviceSettings.Locked;
	}
}
