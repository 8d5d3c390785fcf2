// Stand-in for Xamarin.Android's Android.Content and Android.Content.PM namespaces (Mono.Android): only the members the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string VibratorService = "vibrator";
		public const string KeyguardService = "keyguard";
		public const string PowerService = "power";
		public const string InputMethodService = "input_method";

		Resources m_Resources;

		public virtual Resources Resources => m_Resources ?? Resources.App;

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case VibratorService: return new Android.OS.Vibrator();
				case KeyguardService: return new Android.App.KeyguardManager();
				case PowerService: return new Android.OS.PowerManager();
				case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
				default: return null;
			}
		}

		public string GetString(int resId) => Resources.GetString(resId);

		public Android.Graphics.Color GetColor(int id) => Resources.ColorOf(id);

		public string PackageName => (string)Resources.Manifest?.Attribute("package") ?? DeviceRuntime.App.GetName().Name.ToLowerInvariant();

		public PackageManager PackageManager => new PackageManager();

		public ContentResolver ContentResolver => new ContentResolver();

		/// <summary>The app's private files folder: DeviceSettings.DataFolder/files.</summary>
		public Java.IO.File FilesDir
		{
			get
			{
				string path = Path.Combine(DeviceSettings.DataFolder, "files");
				Directory.CreateDirectory(path);
				return new Java.IO.File(path);
			}
		}

		public Context CreateConfigurationContext(Configuration overrideConfiguration)
			=> new ContextWrapper { m_Resources = new Resources(overrideConfiguration) };

		/// <summary>A permission the app's manifest asks for counts as granted on this device.</summary>
		public Permission CheckSelfPermission(string permission)
			=> (Resources.Manifest?.Elements("uses-permission").Any(e => (string)e.Attribute(Resources.Android + "name") == permission) ?? false)
				? Permission.Granted : Permission.Denied;

		/// <summary>Receivers get nothing here; the sticky battery intent comes back with DeviceSettings.BatteryLevel.</summary>
		public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			if (!filter.Actions.Contains(Intent.ActionBatteryChanged))
				return null;
			return new Intent(Intent.ActionBatteryChanged)
				.PutExtra(Android.OS.BatteryManager.ExtraLevel, DeviceSettings.BatteryLevel)
				.PutExtra(Android.OS.BatteryManager.ExtraScale, 100);
		}

		public void StartActivity(Type type) => StartActivity(new Intent(this, type));

		public virtual void StartActivity(Intent intent) => DeviceRuntime.StartActivity(null, intent, -1);
	}

	public class ContextWrapper : Context
	{
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
	}

	public class ContentResolver : Java.Lang.Object
	{
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";

		readonly Dictionary<string, object> m_Extras = new Dictionary<string, object>();

		public Intent(string action) { Action = action; }

		public Intent(Context packageContext, Type type) { Component = type; }

		public string Action { get; }

		/// <summary>The activity class the intent starts.</summary>
		internal Type Component { get; }

		public Intent PutExtra(string name, int value)
		{
			m_Extras[name] = value;
			return this;
		}

		public int GetIntExtra(string name, int defaultValue) => m_Extras.TryGetValue(name, out object v) ? (int)v : defaultValue;
	}

	public class IntentFilter : Java.Lang.Object
	{
		internal readonly List<string> Actions = new List<string>();

		public IntentFilter(string action) { Actions.Add(action); }
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }

		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		bool Contains(string key);
		bool GetBoolean(string key, bool defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
		void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
		void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutString(string key, string value);
		bool Commit();
		void Apply();
	}

	public interface ISharedPreferencesOnSharedPreferenceChangeListener
	{
		void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
	}
}

namespace Android.Content.PM
{
	public enum Permission { Denied = -1, Granted = 0 }

	[Flags]
	public enum ConfigChanges { Keyboard = 16, KeyboardHidden = 32, Orientation = 128, ScreenSize = 1024 }

	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

	public enum ScreenOrientation
	{
		Unspecified = -1, Landscape = 0, Portrait = 1, SensorLandscape = 6, SensorPortrait = 7,
		ReverseLandscape = 8, ReversePortrait = 9, UserLandscape = 11, UserPortrait = 12
	}

	[Flags]
	public enum PackageInfoFlags { Activities = 1 }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName;
		public string VersionName;
		public int VersionCode;
	}

	public class PackageManager : Java.Lang.Object
	{
		/// <summary>The app's own package, with its version from the manifest.</summary>
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			XElement manifest = Resources.Manifest;
			if (manifest == null || (string)manifest.Attribute("package") != packageName)
				throw new NameNotFoundException(packageName);
			return new PackageInfo
			{
				PackageName = packageName,
				VersionName = (string)manifest.Attribute(Resources.Android + "versionName"),
				VersionCode = (int?)manifest.Attribute(Resources.Android + "versionCode") ?? 0
			};
		}

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string name) : base(name) { }
		}
	}
}
