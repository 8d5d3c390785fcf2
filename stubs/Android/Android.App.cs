// Stand-in for Xamarin.Android's Android.App namespace (Mono.Android): only the members the project calls.
// The lifecycle calls come from DeviceRuntime (the activity stack), in Android's order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public bool Exported { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public Type ParentActivity { get; set; }
	}

	public class ActionBar : Java.Lang.Object
	{
		internal bool HomeAsUp;

		public string Title { get; set; }

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
	}

	/// <summary>The lock screen is up while the device is locked (DeviceSettings.Locked).</summary>
	public class KeyguardManager : Java.Lang.Object
	{
		public bool InKeyguardRestrictedInputMode() => DeviceSettings.Locked;
	}

	public class Activity : ContextThemeWrapper
	{
		internal const int Destroyed = -1, Created = 1, Started = 2, Resumed = 3;
		internal readonly FrameLayout Content;
		internal readonly OS.Binder Token = new OS.Binder();
		internal Views.Menu OptionsMenu;
		internal int State;
		ScreenOrientation m_RequestedOrientation = ScreenOrientation.Unspecified;

		public Activity()
		{
			Content = new FrameLayout(this) { Id = global::Android.Resource.Id.Content };
			FragmentManager = new FragmentManager(this);
		}

		public Intent Intent { get; set; }
		public ActionBar ActionBar { get; } = new ActionBar();
		public FragmentManager FragmentManager { get; }
		public LayoutInflater LayoutInflater => new LayoutInflater(this);
		public MenuInflater MenuInflater => new MenuInflater(this);
		public IWindowManager WindowManager => new Views.WindowManager();
		public View CurrentFocus { get; private set; }
		public bool IsFinishing { get; private set; }

		/// <summary>Setting it while resumed turns the display at once when it asks for the other orientation.</summary>
		public ScreenOrientation RequestedOrientation
		{
			get => m_RequestedOrientation;
			set
			{
				m_RequestedOrientation = value;
				if (State == Resumed)
					DeviceRuntime.UpdateOrientation();
			}
		}

		public void SetContentView(int layoutResID)
		{
			Content.RemoveAllViews();
			LayoutInflater.Inflate(layoutResID, Content, true);
		}

		public View FindViewById(int id) => Content.FindViewById(id);

		public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);

		/// <summary>Runs the action now when on the UI thread, else queues it there.</summary>
		public void RunOnUiThread(Action action)
		{
			if (DeviceRuntime.IsUiThread)
				action();
			else
				DeviceRuntime.Post(action);
		}

		public override void StartActivity(Intent intent) => DeviceRuntime.StartActivity(this, intent, -1);

		public void StartActivityForResult(Intent intent, int requestCode) => DeviceRuntime.StartActivity(this, intent, requestCode);

		public virtual void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			DeviceRuntime.Finish(this);
		}

		/// <summary>The app has not been refused a permission before: no rationale to show.</summary>
		public bool ShouldShowRequestPermissionRationale(string permission) => false;

		public void RequestPermissions(string[] permissions, int requestCode)
			=> DeviceRuntime.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(CheckSelfPermission).ToArray()));

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnNewIntent(Intent intent) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnBackPressed() => Finish();
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

		internal void SetFocus(View view)
		{
			View old = CurrentFocus;
			if (old == view)
				return;
			CurrentFocus = view;
			old?.RaiseFocusChange(false);
			view?.RaiseFocusChange(true);
			InputMethodManager.Shown = view is EditText;
		}

		internal void PerformCreate(Bundle savedInstanceState)
		{
			ActionBar.Title = Resources.Resolve(GetType().GetCustomAttribute<ActivityAttribute>()?.Label) ?? GetType().Name;
			OnCreate(savedInstanceState);
			State = Created;
		}

		internal void PerformStart()
		{
			if (State != Created)
				return;
			OnStart();
			State = Started;
			FragmentManager.ExecutePendingTransactions();
		}

		/// <summary>OnResume, the fragments' OnResume, OnPostResume; then the options menu (once) and the display's orientation.</summary>
		internal void PerformResume()
		{
			if (State != Started)
				return;
			OnResume();
			State = Resumed;
			FragmentManager.Dispatch(true);
			OnPostResume();
			if (OptionsMenu == null)
			{
				var menu = new Views.Menu();
				OptionsMenu = OnCreateOptionsMenu(menu) ? menu : new Views.Menu();
			}
			DeviceRuntime.UpdateOrientation();
		}

		internal void PerformPause()
		{
			if (State != Resumed)
				return;
			State = Started;
			FragmentManager.Dispatch(false);
			OnPause();
			InputMethodManager.Shown = false;
		}

		internal void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);

		internal void PerformStop()
		{
			if (State != Started)
				return;
			OnStop();
			State = Created;
		}

		internal void PerformDestroy()
		{
			if (State == Destroyed)
				return;
			State = Destroyed;
			OnDestroy();
			DeviceRuntime.Dialogs.RemoveAll(d => d.Owner == this);
		}

		internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

		/// <summary>An options item chosen; the Up arrow not taken by the app goes back to the parent.</summary>
		internal void SelectMenuItem(IMenuItem item)
		{
			if (!OnOptionsItemSelected(item) && item.ItemId == global::Android.Resource.Id.Home && ActionBar.HomeAsUp)
				Finish();
		}
	}

	public class Fragment : Java.Lang.Object
	{
		internal int ContainerId;

		public Activity Activity { get; internal set; }
		public View View { get; internal set; }
		public bool IsResumed { get; internal set; }
		public Resources Resources => Activity.Resources;

		public string GetString(int resId) => Activity.GetString(resId);

		public virtual void OnAttach(Context context) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity m_Activity;
		readonly List<Fragment> m_Added = new List<Fragment>();
		readonly List<Action> m_Pending = new List<Action>();

		internal FragmentManager(Activity activity) { m_Activity = activity; }

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

		/// <summary>Runs the committed transactions once the activity has its views (as Android does at the latest in OnStart).</summary>
		public bool ExecutePendingTransactions()
		{
			if (m_Activity.State < Activity.Created || m_Pending.Count == 0)
				return false;
			while (m_Pending.Count > 0)
			{
				Action op = m_Pending[0];
				m_Pending.RemoveAt(0);
				op();
			}
			return true;
		}

		internal void Commit(IEnumerable<Action> ops)
		{
			m_Pending.AddRange(ops);
			DeviceRuntime.Post(() => ExecutePendingTransactions());
		}

		internal void Add(int containerId, Fragment fragment)
		{
			var container = m_Activity.FindViewById<ViewGroup>(containerId)
				?? throw new ArgumentException("No view found for id 0x" + containerId.ToString("x") + " for fragment " + fragment.GetType().Name);
			fragment.Activity = m_Activity;
			fragment.ContainerId = containerId;
			m_Added.Add(fragment);
			fragment.OnAttach(m_Activity);
			fragment.OnCreate(null);
			fragment.View = fragment.OnCreateView(m_Activity.LayoutInflater, container, null);
			if (fragment.View != null)
			{
				container.AddView(fragment.View);
				fragment.OnViewCreated(fragment.View, null);
			}
			if (m_Activity.State == Activity.Resumed)
				Dispatch(true);
		}

		internal void Replace(int containerId, Fragment fragment)
		{
			foreach (Fragment old in m_Added.Where(f => f.ContainerId == containerId).ToList())
			{
				if (old.IsResumed)
				{
					old.IsResumed = false;
					old.OnPause();
				}
				old.View?.ParentGroup?.RemoveView(old.View);
				m_Added.Remove(old);
			}
			Add(containerId, fragment);
		}

		internal void Dispatch(bool resume)
		{
			foreach (Fragment fragment in m_Added.ToList())
				if (fragment.IsResumed != resume)
				{
					fragment.IsResumed = resume;
					if (resume)
						fragment.OnResume();
					else
						fragment.OnPause();
				}
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager m_Manager;
		readonly List<Action> m_Ops = new List<Action>();

		internal FragmentTransaction(FragmentManager manager) { m_Manager = manager; }

		public FragmentTransaction Add(int containerViewId, Fragment fragment)
		{
			m_Ops.Add(() => m_Manager.Add(containerViewId, fragment));
			return this;
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			m_Ops.Add(() => m_Manager.Replace(containerViewId, fragment));
			return this;
		}

		public int Commit()
		{
			m_Manager.Commit(m_Ops);
			return 0;
		}
	}

	public class Dialog : Java.Lang.Object
	{
		internal readonly Context Owner;

		public Dialog(Context context) { Owner = context; }

		public bool IsShowing => DeviceRuntime.Dialogs.Contains(this);

		public void Show()
		{
			if (!IsShowing)
				DeviceRuntime.Dialogs.Add(this);
		}

		/// <summary>Closes the dialog; a text field of it loses the focus and takes the keyboard with it.</summary>
		public void Dismiss()
		{
			DeviceRuntime.Dialogs.Remove(this);
			if (Owner is Activity activity && activity.CurrentFocus != null && View?.Find(v => v == activity.CurrentFocus) != null)
				activity.SetFocus(null);
		}

		internal View View;
	}

	public class AlertDialog : Dialog
	{
		internal string Title, Message;
		internal int Icon;
		internal readonly List<DialogButton> Buttons = new List<DialogButton>();

		AlertDialog(Context context) : base(context) { }

		internal sealed class DialogButton
		{
			internal string Text;
			internal int Which;
			internal EventHandler<DialogClickEventArgs> Handler;
		}

		/// <summary>A button (or list item) pressed: the dialog closes and the handler runs.</summary>
		internal void Press(DialogButton button)
		{
			Dismiss();
			button.Handler?.Invoke(this, new DialogClickEventArgs(button.Which));
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog m_Dialog;

			public Builder(Context context) { m_Dialog = new AlertDialog(context); }

			Context Context => m_Dialog.Owner;

			public Builder SetTitle(int titleId) => SetTitle(Context.GetString(titleId));

			public Builder SetTitle(string title)
			{
				m_Dialog.Title = title;
				return this;
			}

			public Builder SetMessage(int messageId) => SetMessage(Context.GetString(messageId));

			public Builder SetMessage(string message)
			{
				m_Dialog.Message = message;
				return this;
			}

			public Builder SetIcon(int iconId)
			{
				m_Dialog.Icon = iconId;
				return this;
			}

			public Builder SetView(View view)
			{
				m_Dialog.View = view;
				return this;
			}

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
			{
				for (int i = 0; i < items.Length; i++)
					Button(items[i], i, handler);
				return this;
			}

			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(Context.GetString(textId), -1, handler);
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(Context.GetString(textId), -2, handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -3, handler);

			Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler)
			{
				m_Dialog.Buttons.Add(new DialogButton { Text = text, Which = which, Handler = handler });
				return this;
			}

			public AlertDialog Create() => m_Dialog;
		}
	}
}
