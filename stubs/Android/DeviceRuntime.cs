// Stand-in for the Android system's side of a running app: the one UI (main) thread with its
// message queue, the activity stack with the lifecycle calls, the display's orientation, and the
// window manager's open dialogs and toasts. The device host (stubs/Device) drives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;

[assembly: InternalsVisibleTo("Device")]

namespace Android
{
	public static class DeviceRuntime
	{
		static readonly Queue<Action> s_Queue = new Queue<Action>();
		static bool s_Busy;
		static Thread s_UiThread;

		/// <summary>The app's assembly (its Resource class and, next to it, its Resources folder).</summary>
		internal static Assembly App { get; private set; }
		/// <summary>The activity stack, bottom first.</summary>
		internal static readonly List<Activity> Activities = new List<Activity>();
		public static Activity Top => Activities.Count > 0 ? Activities[Activities.Count - 1] : null;
		/// <summary>Dialogs on screen, in the order shown.</summary>
		internal static readonly List<Dialog> Dialogs = new List<Dialog>();
		/// <summary>Toasts shown and not yet read by the host.</summary>
		internal static readonly List<string> Toasts = new List<string>();
		/// <summary>The last exception the app let escape on the UI thread.</summary>
		public static Exception Crash { get; private set; }
		/// <summary>The device is turned 90 degrees from its natural orientation; the display is in landscape.</summary>
		static bool Rotated;
		internal static bool Landscape;

		public static bool IsUiThread => Thread.CurrentThread == s_UiThread;

		internal static int DisplayWidth => Landscape == NaturalLandscape ? DeviceSettings.ScreenWidth : DeviceSettings.ScreenHeight;
		internal static int DisplayHeight => Landscape == NaturalLandscape ? DeviceSettings.ScreenHeight : DeviceSettings.ScreenWidth;
		static bool NaturalLandscape => DeviceSettings.ScreenWidth > DeviceSettings.ScreenHeight;

		/// <summary>Closes what runs, then starts the app's activity on a fresh UI state (preferences, locale, resources read anew).</summary>
		public static void Launch(Type activityType)
		{
			if (s_UiThread == null)
			{
				s_UiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
				s_UiThread.Start();
			}
			Close();
			Run(() =>
			{
				App = activityType.Assembly;
				Crash = null;
				Rotated = false;
				Landscape = NaturalLandscape;
				Java.Util.Locale.Reset();
				// .NET on the phone starts in the device's culture (only the UI thread here: the host's other threads keep theirs;
				// Device.exe, a process of its own, also makes it the installed culture, which a shared test process cannot)
				Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(DeviceSettings.Locale);
				Content.Res.Resources.Reset();
				Preferences.PreferenceManager.Reset();
				Push(new Intent(null, activityType));
			});
		}

		/// <summary>Finishes every activity (pause, stop, destroy from the top) and closes their windows.</summary>
		public static void Close()
		{
			if (s_UiThread == null)
				return;
			Run(() =>
			{
				for (int i = Activities.Count - 1; i >= 0; i--)
				{
					Activities[i].PerformPause();
					Activities[i].PerformStop();
					Activities[i].PerformDestroy();
				}
				Activities.Clear();
				Dialogs.Clear();
				lock (Toasts)
					Toasts.Clear();
			});
		}

		/// <summary>Turns the device by 90 degrees; the display follows unless the top activity asks for an orientation.</summary>
		public static void Rotate()
		{
			Run(() =>
			{
				Rotated = !Rotated;
				UpdateOrientation();
			});
		}

		public static void Post(Action action)
		{
			lock (s_Queue)
			{
				s_Queue.Enqueue(action);
				Monitor.PulseAll(s_Queue);
			}
		}

		/// <summary>Runs the action on the UI thread and waits for it; its exception comes back here.</summary>
		public static void Run(Action action)
		{
			if (IsUiThread)
			{
				action();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				Post(() =>
				{
					try { action(); }
					catch (Exception e) { error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e; }
					finally { done.Set(); }
				});
				done.Wait();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Waits until the UI thread has nothing queued and runs nothing.</summary>
		public static void WaitIdle()
		{
			if (IsUiThread)
				return;
			lock (s_Queue)
				while (s_Queue.Count > 0 || s_Busy)
					Monitor.Wait(s_Queue);
		}

		static void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(new UiContext());
			while (true)
			{
				Action action;
				lock (s_Queue)
				{
					while (s_Queue.Count == 0)
						Monitor.Wait(s_Queue);
					action = s_Queue.Dequeue();
					s_Busy = true;
				}
				try
				{
					action();
				}
				catch (Exception e)
				{
					Crash = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
					Console.Error.WriteLine("[device] the app crashed: " + Crash);
				}
				finally
				{
					lock (s_Queue)
					{
						s_Busy = false;
						Monitor.PulseAll(s_Queue);
					}
				}
			}
		}

		/// <summary>Await continuations of the UI thread come back to it, as on Android.</summary>
		sealed class UiContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => DeviceRuntime.Post(() => d(state));
			public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));
		}

		internal static void StartActivity(Activity caller, Intent intent, int requestCode)
		{
			Post(() =>
			{
				if (intent.Component != null)
					Push(intent);
				else if (caller != null && requestCode >= 0)
					caller.DeliverResult(requestCode, Result.Canceled, null); // a system screen (account chooser): this device has nothing to choose
			});
		}

		static void Push(Intent intent)
		{
			Activity below = Top;
			below?.PerformPause();
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Activities.Add(activity);
			activity.PerformCreate(null);
			activity.PerformStart();
			activity.PerformResume();
			if (below != null)
			{
				below.PerformSaveInstanceState(new OS.Bundle());
				below.PerformStop();
			}
		}

		internal static void Finish(Activity activity)
		{
			Post(() =>
			{
				int i = Activities.IndexOf(activity);
				if (i < 0)
					return;
				bool top = (activity == Top);
				activity.PerformPause();
				Activities.RemoveAt(i);
				if (top && Top != null)
				{
					Top.PerformStart();
					Top.PerformResume();
				}
				activity.PerformStop();
				activity.PerformDestroy();
			});
		}

		/// <summary>Sets the display's orientation from the device's and the top activity's request; a change goes
		/// to the activities that handle it (ConfigurationChanges) and recreates the top one if it does not.</summary>
		internal static void UpdateOrientation()
		{
			Activity top = Top;
			bool landscape = Rotated != NaturalLandscape;
			switch (top?.RequestedOrientation)
			{
				case ScreenOrientation.Portrait:
				case ScreenOrientation.SensorPortrait:
				case ScreenOrientation.UserPortrait:
				case ScreenOrientation.ReversePortrait:
					landscape = false;
					break;
				case ScreenOrientation.Landscape:
				case ScreenOrientation.SensorLandscape:
				case ScreenOrientation.UserLandscape:
				case ScreenOrientation.ReverseLandscape:
					landscape = true;
					break;
			}
			if (landscape == Landscape)
				return;
			Landscape = landscape;
			Content.Res.Configuration config = Content.Res.Resources.App.Configuration;
			config.Orientation = landscape ? Content.Res.Orientation.Landscape : Content.Res.Orientation.Portrait;
			foreach (Activity activity in Activities.ToArray())
			{
				var attr = activity.GetType().GetCustomAttribute<ActivityAttribute>();
				ConfigChanges handled = attr?.ConfigurationChanges ?? 0;
				if ((handled & (ConfigChanges.Orientation | ConfigChanges.ScreenSize)) == (ConfigChanges.Orientation | ConfigChanges.ScreenSize))
					activity.OnConfigurationChanged(config);
				else if (activity == top)
					Recreate(activity);
			}
		}

		static void Recreate(Activity activity)
		{
			var state = new OS.Bundle();
			activity.PerformPause();
			activity.PerformSaveInstanceState(state);
			activity.PerformStop();
			activity.PerformDestroy();
			var fresh = (Activity)Activator.CreateInstance(activity.GetType());
			fresh.Intent = activity.Intent;
			Activities[Activities.IndexOf(activity)] = fresh;
			fresh.PerformCreate(state);
			fresh.PerformStart();
			fresh.PerformResume();
		}
	}
}
