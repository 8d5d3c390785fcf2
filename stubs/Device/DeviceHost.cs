// Stand-in for the phone a person holds: loads the app, starts its launcher activity through the
// Android stand-in (DeviceRuntime) and drives it as a person would: tap, type, press a dialog button,
// open a menu item, back, rotate; the screen is the visible views by id name, the dialogs and toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android;
using Android.App;
using Android.Content.Res;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Device
{
	public sealed class DeviceHost : IDisposable
	{
		/// <summary>Loads the app assembly and starts its [Activity(MainLauncher = true)] activity.</summary>
		public DeviceHost(string appPath) : this(Assembly.LoadFrom(appPath)) { }

		public DeviceHost(Assembly app)
		{
			Type launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] in " + app.Location);
			DeviceRuntime.Launch(launcher);
			WaitIdle();
		}

		public Activity Top => DeviceRuntime.Top;

		/// <summary>The last exception the app let escape on the UI thread, if any.</summary>
		public Exception Crash => DeviceRuntime.Crash;

		public void Tap(string view) => Do(() =>
		{
			View v = Find(view) ?? throw new ArgumentException("No visible view " + view + (TopDialog != null ? " (a dialog is open)" : ""));
			if (!v.Enabled)
				throw new InvalidOperationException(view + " is disabled");
			v.RequestFocus();
			v.PerformClick();
		});

		public void Type(string view, string text) => Do(() =>
		{
			var edit = Find(view) as EditText ?? throw new ArgumentException("No visible text field " + view + (TopDialog != null ? " (a dialog is open)" : ""));
			if (!edit.Enabled)
				throw new InvalidOperationException(view + " is disabled");
			edit.RequestFocus();
			edit.Text = text;
		});

		/// <summary>Presses a button (or list item) of the top dialog, by its text or its number on the screen (from 1).</summary>
		public void Press(string button) => Do(() =>
		{
			var dialog = TopDialog as AlertDialog ?? throw new InvalidOperationException("No dialog open");
			var found = dialog.Buttons.FirstOrDefault(b => string.Equals(b.Text, button, StringComparison.OrdinalIgnoreCase))
				?? (int.TryParse(button, out int i) && i >= 1 && i <= dialog.Buttons.Count ? dialog.Buttons[i - 1] : null)
				?? throw new ArgumentException("No button " + button);
			dialog.Press(found);
		});

		/// <summary>Chooses an options menu item by its id name or title; "home" is the Up arrow.</summary>
		public void Menu(string item) => Do(() =>
		{
			Activity top = Top;
			IMenuItem found = item == "home" && top.ActionBar.HomeAsUp ? new Android.Views.MenuItem(Android.Resource.Id.Home, "Up")
				: top.OptionsMenu?.Items.FirstOrDefault(i => Name(i.ItemId) == item || string.Equals(i.Title, item, StringComparison.OrdinalIgnoreCase))
				?? throw new ArgumentException("No menu item " + item);
			top.SelectMenuItem(found);
		});

		/// <summary>The back key: closes the top dialog, else goes to the activity.</summary>
		public void Back() => Do(() =>
		{
			if (TopDialog != null)
				TopDialog.Dismiss();
			else
				Top?.OnBackPressed();
		});

		public void Rotate()
		{
			DeviceRuntime.Rotate();
			WaitIdle();
		}

		/// <summary>The screen as text; toasts appear in it once.</summary>
		public string Screen()
		{
			string screen = null;
			DeviceRuntime.Run(() => screen = Render());
			return screen;
		}

		public void RunOnUi(Action action) => DeviceRuntime.Run(action);

		public void WaitIdle() => DeviceRuntime.WaitIdle();

		/// <summary>The visible view of that name in the top dialog, or in the top activity when no dialog covers it; else null.</summary>
		public View Find(string name)
		{
			View found = null;
			DeviceRuntime.Run(() => found = Views().FirstOrDefault(v => v.Name == name).View);
			return found;
		}

		public void Dispose() => DeviceRuntime.Close();

		void Do(Action action)
		{
			DeviceRuntime.Run(action);
			WaitIdle();
		}

		static Dialog TopDialog => DeviceRuntime.Dialogs.LastOrDefault(d => d.Owner == DeviceRuntime.Top || d.Owner == null);

		static string Name(int id)
		{
			string name = Resources.Name(id);
			return name?.Substring(name.IndexOf('/') + 1);
		}

		/// <summary>The visible views a person can reach: the top dialog's while one is open, else the top activity's.</summary>
		IEnumerable<(string Name, View View, int Depth)> Views()
			=> TopDialog != null ? Views(TopDialog) : Views(Top);

		/// <summary>A window's visible views: a view is named by its id, else as its parent's name[index].</summary>
		static List<(string Name, View View, int Depth)> Views(object window)
		{
			var found = new List<(string, View, int)>();
			if (window is Dialog dialog && dialog.View != null)
				Walk(dialog.View, Name(dialog.View.Id) ?? "dialog", 1, found);
			else if (window is Activity activity)
				Walk(activity.Content, "content", 0, found);
			return found;
		}

		static void Walk(View view, string name, int depth, List<(string, View, int)> found)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			bool shown = view is TextView || (view.Id != View.NoId && view.Id != Android.Resource.Id.Content);
			if (shown)
				found.Add((name, view, depth));
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
				{
					View child = group.GetChildAt(i);
					Walk(child, (child.Id != View.NoId ? Name(child.Id) : null) ?? name + "[" + i + "]", shown ? depth + 1 : depth, found);
				}
		}

		string Render()
		{
			var sb = new StringBuilder();
			Activity top = Top;
			if (top == null)
				return "(no activity: the app has closed)\n";
			sb.Append("== ").Append(top.ActionBar.Title).Append(" (").Append(top.GetType().Name).Append(")")
				.Append(DeviceRuntime.Landscape ? " landscape" : " portrait").Append(" ==\n");
			var menu = (top.ActionBar.HomeAsUp ? new[] { "home \"Up\"" } : new string[0])
				.Concat(top.OptionsMenu?.Items.Select(i => Name(i.ItemId) + " \"" + i.Title + "\"") ?? new string[0]).ToList();
			if (menu.Count > 0)
				sb.Append("menu: ").Append(string.Join(" | ", menu)).Append('\n');
			Append(sb, Views(top));
			foreach (AlertDialog dialog in DeviceRuntime.Dialogs.OfType<AlertDialog>().Where(d => d.Owner == top))
			{
				sb.Append("[dialog] ").Append(dialog.Title).Append('\n');
				if (dialog.Message != null)
					sb.Append("  ").Append(dialog.Message.Replace("\n", "\n  ")).Append('\n');
				Append(sb, Views(dialog));
				sb.Append("  buttons:");
				for (int i = 0; i < dialog.Buttons.Count; i++)
					sb.Append(" [").Append(i + 1).Append("] ").Append(dialog.Buttons[i].Text);
				sb.Append('\n');
			}
			lock (DeviceRuntime.Toasts)
			{
				foreach (string toast in DeviceRuntime.Toasts)
					sb.Append("[toast] ").Append(toast).Append('\n');
				DeviceRuntime.Toasts.Clear();
			}
			if (InputMethodManager.Shown)
				sb.Append("[keyboard]\n");
			return sb.ToString();
		}

		static void Append(StringBuilder sb, List<(string Name, View View, int Depth)> views)
		{
			foreach (var (name, view, depth) in views)
				sb.Append(new string(' ', depth * 2)).Append(name).Append(' ').Append(view.GetType().Name).Append(view.Describe()).Append('\n');
		}
	}
}
