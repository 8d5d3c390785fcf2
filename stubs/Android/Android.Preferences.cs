// Stand-in for Xamarin.Android's Android.Preferences namespace (Mono.Android): only the members the project
// calls. Shared preferences persist to DeviceSettings.DataFolder/shared_prefs/<package>_preferences.xml
// (Android's own format); PreferenceFragment builds its preferences from the app's preferences XML and
// shows each as a row (id = its key) that opens the editor a phone would: a toggle, a list, a text dialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		static SharedPreferences s_Default;

		internal static void Reset() => s_Default = null;

		public static ISharedPreferences GetDefaultSharedPreferences(Context context)
			=> s_Default ?? (s_Default = new SharedPreferences(Path.Combine(DeviceSettings.DataFolder, "shared_prefs", context.PackageName + "_preferences.xml")));

		/// <summary>Stores the android:defaultValue of each preference in the XML that has no value yet.</summary>
		public static void SetDefaultValues(Context context, int resId, bool readAgain)
		{
			ISharedPreferences prefs = GetDefaultSharedPreferences(context);
			ISharedPreferencesEditor editor = prefs.Edit();
			foreach (XElement e in context.Resources.Xml(resId).DescendantsAndSelf())
			{
				string key = (string)e.Attribute(Resources.Android + "key");
				string value = context.Resources.Resolve((string)e.Attribute(Resources.Android + "defaultValue"));
				if (key == null || value == null || prefs.Contains(key))
					continue;
				if (typeof(TwoStatePreference).IsAssignableFrom(PreferenceFragment.TypeOf(e)))
					editor.PutBoolean(key, value == "true");
				else
					editor.PutString(key, value);
			}
			editor.Commit();
		}
	}

	internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		readonly string m_File;
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
		readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> m_Listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

		internal SharedPreferences(string file)
		{
			m_File = file;
			if (File.Exists(file))
				foreach (XElement e in XDocument.Load(file).Root.Elements())
					m_Values[(string)e.Attribute("name")] = e.Name.LocalName == "boolean" ? (object)(bool)e.Attribute("value") : e.Value;
		}

		public bool Contains(string key)
		{
			lock (m_Values)
				return m_Values.ContainsKey(key);
		}

		public bool GetBoolean(string key, bool defValue)
		{
			lock (m_Values)
				return m_Values.TryGetValue(key, out object v) ? (bool)v : defValue;
		}

		public string GetString(string key, string defValue)
		{
			lock (m_Values)
				return m_Values.TryGetValue(key, out object v) ? (string)v : defValue;
		}

		public ISharedPreferencesEditor Edit() => new Editor(this);

		public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
		{
			lock (m_Listeners)
				if (!m_Listeners.Contains(listener))
					m_Listeners.Add(listener);
		}

		public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
		{
			lock (m_Listeners)
				m_Listeners.Remove(listener);
		}

		/// <summary>Stores the changes, writes the file, and tells the listeners (on the UI thread) of each key whose value changed.</summary>
		void Write(Dictionary<string, object> changes)
		{
			var changed = new List<string>();
			lock (m_Values)
			{
				foreach (KeyValuePair<string, object> change in changes)
					if (!m_Values.TryGetValue(change.Key, out object old) || !old.Equals(change.Value))
					{
						m_Values[change.Key] = change.Value;
						changed.Add(change.Key);
					}
				Directory.CreateDirectory(Path.GetDirectoryName(m_File));
				new XElement("map", m_Values.Select(kv => kv.Value is bool b
					? new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false"))
					: new XElement("string", new XAttribute("name", kv.Key), kv.Value))).Save(m_File);
			}
			ISharedPreferencesOnSharedPreferenceChangeListener[] listeners;
			lock (m_Listeners)
				listeners = m_Listeners.ToArray();
			if (changed.Count > 0 && listeners.Length > 0)
			{
				Action notify = () =>
				{
					foreach (string key in changed)
						foreach (var listener in listeners)
							listener.OnSharedPreferenceChanged(this, key);
				};
				if (DeviceRuntime.IsUiThread)
					notify();
				else
					DeviceRuntime.Post(notify);
			}
		}

		sealed class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences m_Preferences;
			readonly Dictionary<string, object> m_Changes = new Dictionary<string, object>();

			internal Editor(SharedPreferences preferences) { m_Preferences = preferences; }

			public ISharedPreferencesEditor PutBoolean(string key, bool value)
			{
				m_Changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutString(string key, string value)
			{
				m_Changes[key] = value;
				return this;
			}

			public bool Commit()
			{
				m_Preferences.Write(m_Changes);
				return true;
			}

			public void Apply() => Commit();
		}
	}

	public class Preference : Java.Lang.Object
	{
		string m_Title, m_Summary;
		bool m_Enabled = true;
		internal string DefaultValue;
		internal TextView Row;

		public Preference(Context context) { Context = context; }

		public Context Context { get; }
		public string Key { get; set; }
		public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(Context);

		public string Title
		{
			get => m_Title;
			set { m_Title = value; Refresh(); }
		}

		public string Summary
		{
			get => m_Summary;
			set { m_Summary = value; Refresh(); }
		}

		public bool Enabled
		{
			get => m_Enabled;
			set { m_Enabled = value; Refresh(); }
		}

		internal virtual void Apply(Func<string, string> attr, Resources res)
		{
			Key = attr("key");
			m_Title = res.Resolve(attr("title"));
			m_Summary = res.Resolve(attr("summary"));
			DefaultValue = res.Resolve(attr("defaultValue"));
			m_Enabled = attr("enabled") != "false";
		}

		/// <summary>The preference's row in the list: title and summary; a tap opens its editor.</summary>
		internal View CreateRow()
		{
			Row = this is TwoStatePreference ? new CheckBox(Context) : new TextView(Context);
			if (Key != null)
				Row.Id = Resources.Id("id", Key);
			Row.Click += (s, e) => OnClick();
			Refresh();
			return Row;
		}

		internal virtual void Refresh()
		{
			if (Row == null)
				return;
			Row.Text = Title + (string.IsNullOrEmpty(Summary) ? "" : "\n" + Summary);
			Row.Enabled = Enabled;
		}

		internal virtual void OnClick()
		{
		}
	}

	public class PreferenceGroup : Preference
	{
		internal readonly List<Preference> Items = new List<Preference>();

		public PreferenceGroup(Context context) : base(context) { }

		public Preference FindPreference(string key)
		{
			foreach (Preference item in Items)
			{
				Preference found = item.Key == key ? item : (item as PreferenceGroup)?.FindPreference(key);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class PreferenceScreen : PreferenceGroup
	{
		public PreferenceScreen(Context context) : base(context) { }
	}

	public class PreferenceCategory : PreferenceGroup
	{
		public PreferenceCategory(Context context) : base(context) { }
	}

	public class TwoStatePreference : Preference
	{
		public TwoStatePreference(Context context) : base(context) { }

		public bool Checked
		{
			get => SharedPreferences.GetBoolean(Key, DefaultValue == "true");
			set
			{
				SharedPreferences.Edit().PutBoolean(Key, value).Commit();
				Refresh();
			}
		}

		internal override void Refresh()
		{
			base.Refresh();
			if (Row is CheckBox box)
				box.Checked = Checked;
		}

		internal override void OnClick() => Checked = !Checked;
	}

	public class CheckBoxPreference : TwoStatePreference
	{
		public CheckBoxPreference(Context context) : base(context) { }
	}

	public class SwitchPreference : TwoStatePreference
	{
		public SwitchPreference(Context context) : base(context) { }
	}

	public class ListPreference : Preference
	{
		string[] m_Entries = new string[0], m_Values = new string[0];

		public ListPreference(Context context) : base(context) { }

		public string[] GetEntries() => m_Entries;
		public string[] GetEntryValues() => m_Values;

		public string Value
		{
			get => SharedPreferences.GetString(Key, DefaultValue);
			set
			{
				SharedPreferences.Edit().PutString(Key, value).Commit();
				Refresh();
			}
		}

		internal override void Apply(Func<string, string> attr, Resources res)
		{
			base.Apply(attr, res);
			m_Entries = Array(attr("entries"), res);
			m_Values = Array(attr("entryValues"), res);
		}

		static string[] Array(string reference, Resources res)
			=> reference == null ? new string[0] : res.GetStringArray(Resources.Id("array", reference.Substring(reference.IndexOf('/') + 1)));

		/// <summary>A list of the entries to choose from.</summary>
		internal override void OnClick()
			=> new AlertDialog.Builder(Context).SetTitle(Title).SetItems(m_Entries, (s, e) => Value = m_Values[e.Which])
				.SetNegativeButton("Cancel", null).Create().Show();
	}

	public class EditTextPreference : Preference
	{
		public EditTextPreference(Context context) : base(context) { }

		public string Text
		{
			get => SharedPreferences.GetString(Key, DefaultValue);
			set
			{
				SharedPreferences.Edit().PutString(Key, value).Commit();
				Refresh();
			}
		}

		/// <summary>A dialog with the text in a field (id "edit"), OK and Cancel.</summary>
		internal override void OnClick()
		{
			var edit = new EditText(Context) { Id = Resources.Id("id", "edit"), Text = Text ?? "" };
			new AlertDialog.Builder(Context).SetTitle(Title).SetView(edit)
				.SetPositiveButton("OK", (s, e) => Text = edit.Text).SetNegativeButton("Cancel", null).Create().Show();
		}
	}

	public class PreferenceFragment : Fragment
	{
		public PreferenceScreen PreferenceScreen { get; private set; }

		public void AddPreferencesFromResource(int preferencesResId) => PreferenceScreen = (PreferenceScreen)Build(Activity.Resources.Xml(preferencesResId));

		public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);

		internal static Type TypeOf(XElement element)
			=> typeof(Preference).Assembly.GetType("Android.Preferences." + element.Name.LocalName.Substring(element.Name.LocalName.LastIndexOf('.') + 1))
				?? (element.HasElements ? typeof(PreferenceCategory) : typeof(Preference));

		Preference Build(XElement element)
		{
			var preference = (Preference)Activator.CreateInstance(TypeOf(element), Activity);
			preference.Apply(name => (string)element.Attribute(Resources.Android + name), Activity.Resources);
			if (preference is PreferenceGroup group)
				foreach (XElement child in element.Elements())
					group.Items.Add(Build(child));
			return preference;
		}

		/// <summary>The list of preferences: a heading per category, a row per preference.</summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var list = new LinearLayout(Activity) { Orientation = Widget.Orientation.Vertical };
			AddRows(list, PreferenceScreen);
			return list;
		}

		void AddRows(LinearLayout list, PreferenceGroup group)
		{
			foreach (Preference item in group?.Items ?? new List<Preference>())
				if (item is PreferenceGroup inner)
				{
					list.AddView(new TextView(Activity) { Text = inner.Title ?? "" });
					AddRows(list, inner);
				}
				else
					list.AddView(item.CreateRow());
		}
	}
}
