// Stand-in for Xamarin.Android's Android.Content.Res namespace (Mono.Android): only the members the
// project calls. Resources are read from the app's resource XML in a "Resources" folder next to the
// app's assembly (Resources/layout/Main.xml, Resources/values/strings.xml, Resources/values-cs/...);
// ids map to names through the app's Resource class (Resource.Layout.Main -> layout/Main).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	public class Configuration : Java.Lang.Object
	{
		public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
		public Orientation Orientation { get; set; } = DeviceRuntime.Landscape ? Orientation.Landscape : Orientation.Portrait;

		/// <summary>All the languages the app offers are written left to right: nothing changes.</summary>
		public void SetLayoutDirection(Java.Util.Locale locale)
		{
		}
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
		static Resources s_App;
		static Dictionary<int, string> s_Names;
		static Dictionary<string, int> s_Ids;
		static int s_NextId = 0x7f7f0000;
		static readonly Dictionary<string, Dictionary<string, XElement>> s_Values = new Dictionary<string, Dictionary<string, XElement>>();

		internal Resources(Configuration configuration) { Configuration = configuration; }

		/// <summary>The app's resources with the device's configuration.</summary>
		internal static Resources App => s_App ?? (s_App = new Resources(new Configuration()));

		internal static void Reset()
		{
			lock (s_Values)
			{
				s_App = null;
				s_Names = null;
				s_Values.Clear();
			}
		}

		public Configuration Configuration { get; }
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
		{
			Configuration.Locale = config.Locale;
			Configuration.Orientation = config.Orientation;
		}

		public string GetString(int id) => Text(Value(id, "string"));

		public string[] GetStringArray(int id) => Value(id, "array").Elements("item").Select(Text).ToArray();

		[Obsolete("deprecated")]
		public Color GetColor(int id) => ColorOf(id);

		internal Color ColorOf(int id) => ParseColor(Value(id, "color").Value);

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}

		// --- names of resource ids ---

		/// <summary>"type/name" of a resource id, from the app's Resource class (and the platform's Android.Resource).</summary>
		internal static string Name(int id)
		{
			lock (s_Values)
			{
				LoadNames();
				return s_Names.TryGetValue(id, out string name) ? name : null;
			}
		}

		/// <summary>The id of "type/name"; a name the Resource class lacks (an id only a layout gives) gets a new one.</summary>
		internal static int Id(string type, string name)
		{
			lock (s_Values)
			{
				LoadNames();
				string key = type + "/" + name;
				if (!s_Ids.TryGetValue(key, out int id))
				{
					id = s_NextId++;
					s_Ids[key] = id;
					s_Names[id] = key;
				}
				return id;
			}
		}

		static void LoadNames()
		{
			if (s_Names != null)
				return;
			s_Names = new Dictionary<int, string>();
			s_Ids = new Dictionary<string, int>();
			var classes = (DeviceRuntime.App?.GetTypes() ?? Type.EmptyTypes).Where(t => t.Name == "Resource" && !t.IsNested).ToList();
			classes.Add(typeof(global::Android.Resource));
			foreach (Type resource in classes)
				foreach (Type kind in resource.GetNestedTypes())
					foreach (FieldInfo field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
						if (field.IsLiteral && field.FieldType == typeof(int))
						{
							string key = kind.Name.ToLowerInvariant() + "/" + field.Name;
							int id = (int)field.GetRawConstantValue();
							if (!s_Names.ContainsKey(id))
								s_Names[id] = key;
							if (!s_Ids.ContainsKey(key))
								s_Ids[key] = id;
						}
		}

		// --- files ---

		// the app's own folder (CodeBase), also when a test runner runs a shadow copy of the assembly
		internal static string Folder => System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(DeviceRuntime.App.CodeBase).LocalPath), "Resources");

		/// <summary>Folder names to look in for a type, most specific first: type-cs-rCZ, type-cs, type.</summary>
		IEnumerable<string> Folders(string type)
		{
			Java.Util.Locale locale = Configuration.Locale;
			if (locale.Country.Length > 0)
				yield return type + "-" + locale.Language + "-r" + locale.Country;
			yield return type + "-" + locale.Language;
			yield return type;
		}

		/// <summary>The XML file of a layout, menu or xml resource.</summary>
		internal XElement Xml(int id)
		{
			string[] name = (Name(id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"))).Split('/');
			foreach (string folder in Folders(name[0]))
			{
				string dir = System.IO.Path.Combine(Folder, folder);
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name[1], StringComparison.OrdinalIgnoreCase)) : null;
				if (file != null)
					return XDocument.Load(file).Root;
			}
			throw new NotFoundException("Resource file " + name[0] + "/" + name[1] + ".xml not found in " + Folder);
		}

		/// <summary>The element of a value resource ("string", "array", "color", "dimen") of the given id.</summary>
		XElement Value(int id, string type)
		{
			string name = Name(id);
			if (name == null || !name.StartsWith(type + "/"))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is no " + type);
			return Value(type, name.Substring(type.Length + 1));
		}

		XElement Value(string type, string name)
		{
			foreach (string folder in Folders("values"))
			{
				Dictionary<string, XElement> values;
				lock (s_Values)
				{
					if (!s_Values.TryGetValue(folder, out values))
					{
						values = new Dictionary<string, XElement>();
						string dir = System.IO.Path.Combine(Folder, folder);
						if (Directory.Exists(dir))
							foreach (string file in Directory.GetFiles(dir, "*.xml"))
								foreach (XElement e in XDocument.Load(file).Root.Elements())
								{
									string kind = e.Name.LocalName.EndsWith("array") ? "array" : e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
									values[kind + "/" + (string)e.Attribute("name")] = e;
								}
						s_Values[folder] = values;
					}
				}
				if (values.TryGetValue(type + "/" + name, out XElement value))
					return value;
			}
			throw new NotFoundException("Resource " + type + "/" + name + " not found in " + Folder + "/values");
		}

		/// <summary>A resource reference ("@string/x", "@color/x", "@dimen/x") or a literal, as text.</summary>
		internal string Resolve(string value)
		{
			if (value == null || !value.StartsWith("@") || value.StartsWith("@android:") || !value.Contains("/"))
				return value;
			string[] parts = value.Substring(1).Replace("+", "").Split('/');
			return Text(Value(parts[0], parts[1]));
		}

		/// <summary>A string value as Android reads it: references followed, quotes kept as given, else runs of white space made one, escapes undone.</summary>
		string Text(XElement element)
		{
			string raw = element.Value;
			if (raw.StartsWith("@") && !raw.StartsWith("@android:"))
				return Resolve(raw);
			var sb = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < raw.Length; i++)
			{
				char c = raw[i];
				if (c == '\\' && i + 1 < raw.Length)
				{
					char n = raw[++i];
					if (n == 'u' && i + 4 < raw.Length)
					{
						sb.Append((char)Convert.ToInt32(raw.Substring(i + 1, 4), 16));
						i += 4;
					}
					else
						sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
				}
				else if (c == '"')
					quoted = !quoted;
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
						sb.Append(' ');
				}
				else
					sb.Append(c);
			}
			return quoted ? sb.ToString() : sb.ToString().Trim();
		}

		internal Color ParseColor(string value) => Color.ParseColor(Resolve(value));

		/// <summary>A dimension ("8dp", "14sp", "2px", "@dimen/x") in pixels.</summary>
		internal int Dimension(string value)
		{
			string text = Resolve(value);
			int end = 0;
			while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || text[end] == '-'))
				end++;
			float number = float.Parse(text.Substring(0, end), System.Globalization.CultureInfo.InvariantCulture);
			string unit = text.Substring(end);
			return (int)TypedValue.ApplyDimension(unit == "sp" ? ComplexUnitType.Sp : unit == "px" ? ComplexUnitType.Px : ComplexUnitType.Dip, number, DisplayMetrics);
		}

		/// <summary>The app's manifest: Resources/AndroidManifest.xml or AndroidManifest.xml next to the assembly.</summary>
		internal static XElement Manifest
		{
			get
			{
				string file = System.IO.Path.Combine(Folder, "AndroidManifest.xml");
				if (!File.Exists(file))
					file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(DeviceRuntime.App.Location), "AndroidManifest.xml");
				return File.Exists(file) ? XDocument.Load(file).Root : null;
			}
		}
	}
}
