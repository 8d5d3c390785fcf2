// Stand-in for Xamarin.Android's Android.Views and Android.Views.InputMethods namespaces (Mono.Android):
// only the members the project calls. Views keep their state; LayoutInflater builds them from the app's layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags { Center = 17 }

	public class ContextThemeWrapper : ContextWrapper
	{
	}

	public class View : Java.Lang.Object
	{
		public const int NoId = -1;

		public View(Context context) { Context = context; }

		public Context Context { get; }
		public int Id { get; set; } = NoId;
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public Java.Lang.Object Tag { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		internal ViewGroup ParentGroup;
		internal Color? Background;
		internal int[] Padding = new int[4];

		public event EventHandler Click;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public void SetBackgroundColor(Color color) => Background = color;

		public void SetPadding(int left, int top, int right, int bottom) => Padding = new[] { left, top, right, bottom };

		/// <summary>The window token of the activity the view is in.</summary>
		public IBinder WindowToken => (Context as App.Activity)?.Token;

		internal virtual bool Focusable => false;

		public bool RequestFocus()
		{
			if (!Focusable || !(Context is App.Activity activity))
				return false;
			activity.SetFocus(this);
			return true;
		}

		internal void RaiseFocusChange(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));

		public bool PerformClick()
		{
			if (Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		public View FindViewById(int id) => Find(v => v.Id == id);

		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		internal virtual View Find(Predicate<View> match) => match(this) ? this : null;

		/// <summary>Takes the view's android:* attributes from its layout element.</summary>
		internal virtual void Apply(Func<string, string> attr, Resources res)
		{
			string id = attr("id");
			if (id != null)
				Id = Resources.Id("id", id.Substring(id.IndexOf('/') + 1));
			string visibility = attr("visibility");
			if (visibility != null)
				Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			Enabled = attr("enabled") != "false";
			if (attr("tag") != null)
				Tag = res.Resolve(attr("tag"));
			if (IsColor(attr("background")))
				Background = res.ParseColor(attr("background"));
		}

		internal static bool IsColor(string value) => value != null && (value.StartsWith("#") || value.StartsWith("@color/"));

		/// <summary>The state a person sees, for the device host's screen.</summary>
		internal virtual string Describe()
			=> (Enabled ? "" : " [disabled]") + (Background.HasValue ? " bg=" + Background : "");

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }

			public bool HasFocus { get; }
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> m_Children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public int ChildCount => m_Children.Count;

		internal IReadOnlyList<View> Children => m_Children;

		public View GetChildAt(int index) => index >= 0 && index < m_Children.Count ? m_Children[index] : null;

		public void AddView(View child)
		{
			if (child.ParentGroup != null)
				throw new InvalidOperationException("The specified child already has a parent.");
			if (child.LayoutParameters == null)
				child.LayoutParameters = NewLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
			child.ParentGroup = this;
			m_Children.Add(child);
		}

		public void RemoveView(View child)
		{
			if (m_Children.Remove(child))
				child.ParentGroup = null;
		}

		public void RemoveAllViews()
		{
			foreach (View child in m_Children)
				child.ParentGroup = null;
			m_Children.Clear();
		}

		internal virtual LayoutParams NewLayoutParams(int width, int height) => new MarginLayoutParams(width, height);

		internal override View Find(Predicate<View> match)
			=> base.Find(match) ?? m_Children.Select(c => c.Find(match)).FirstOrDefault(v => v != null);

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context m_Context;

		public LayoutInflater(Context context) { m_Context = context; }

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view = Create(m_Context.Resources.Xml(resource), root);
			if (root == null || !attachToRoot)
				return view;
			root.AddView(view);
			return root;
		}

		View Create(XElement element, ViewGroup parent)
		{
			Resources res = m_Context.Resources;
			Func<string, string> attr = name => (string)element.Attribute(Resources.Android + name);
			string tag = element.Name.LocalName;
			if (tag == "include")
			{
				string layout = (string)element.Attribute("layout");
				View included = Create(res.Xml(Resources.Id("layout", layout.Substring(layout.IndexOf('/') + 1))), parent);
				if (attr("id") != null)
					included.Id = Resources.Id("id", attr("id").Substring(attr("id").IndexOf('/') + 1));
				if (attr("visibility") != null)
					included.Visibility = attr("visibility") == "gone" ? ViewStates.Gone : attr("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
				return included;
			}
			tag = tag.Substring(tag.LastIndexOf('.') + 1);
			Type type = typeof(View).Assembly.GetType("Android.Widget." + tag) ?? typeof(View).Assembly.GetType("Android.Views." + tag)
				?? (element.HasElements ? typeof(FrameLayout) : typeof(View));
			var view = (View)Activator.CreateInstance(type, m_Context);

			ViewGroup.LayoutParams lp = (parent?.NewLayoutParams(Size(attr("layout_width"), res), Size(attr("layout_height"), res)))
				?? new ViewGroup.MarginLayoutParams(Size(attr("layout_width"), res), Size(attr("layout_height"), res));
			if (lp is ViewGroup.MarginLayoutParams mlp)
			{
				int all = attr("layout_margin") != null ? res.Dimension(attr("layout_margin")) : 0;
				mlp.LeftMargin = Margin(attr("layout_marginLeft") ?? attr("layout_marginStart"), all, res);
				mlp.TopMargin = Margin(attr("layout_marginTop"), all, res);
				mlp.RightMargin = Margin(attr("layout_marginRight") ?? attr("layout_marginEnd"), all, res);
				mlp.BottomMargin = Margin(attr("layout_marginBottom"), all, res);
			}
			if (lp is LinearLayout.LayoutParams llp && attr("layout_weight") != null)
				llp.Weight = float.Parse(attr("layout_weight"), System.Globalization.CultureInfo.InvariantCulture);
			view.LayoutParameters = lp;
			view.Apply(attr, res);
			if (view is ViewGroup group)
				foreach (XElement child in element.Elements())
					group.AddView(Create(child, group));
			return view;
		}

		static int Size(string value, Resources res)
			=> value == null || value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
				: value == "match_parent" || value == "fill_parent" ? ViewGroup.LayoutParams.MatchParent : res.Dimension(value);

		static int Margin(string value, int all, Resources res) => value != null ? res.Dimension(value) : all;
	}

	public interface IMenuItem
	{
		int ItemId { get; }
	}

	public interface IMenu
	{
	}

	internal sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		internal MenuItem(int id, string title)
		{
			ItemId = id;
			Title = title;
		}

		public int ItemId { get; }
		internal string Title { get; }
	}

	internal sealed class Menu : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItem> Items = new List<MenuItem>();
	}

	public class MenuInflater : Java.Lang.Object
	{
		readonly Context m_Context;

		public MenuInflater(Context context) { m_Context = context; }

		/// <summary>Adds the items of the menu XML (groups included) to the menu.</summary>
		public void Inflate(int menuRes, IMenu menu)
		{
			Resources res = m_Context.Resources;
			foreach (XElement item in res.Xml(menuRes).Descendants("item"))
			{
				string id = (string)item.Attribute(Resources.Android + "id");
				((Menu)menu).Items.Add(new MenuItem(id == null ? View.NoId : Resources.Id("id", id.Substring(id.IndexOf('/') + 1)),
					res.Resolve((string)item.Attribute(Resources.Android + "title"))));
			}
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	internal sealed class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay => new Display();
	}

	/// <summary>The device's screen (DeviceSettings.ScreenWidth x ScreenHeight), turned as the display is.</summary>
	public class Display : Java.Lang.Object
	{
		public void GetRectSize(Rect outSize) => outSize.Set(0, 0, DeviceRuntime.DisplayWidth, DeviceRuntime.DisplayHeight);
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

	/// <summary>The soft keyboard: up while a text field has the focus, until hidden.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		internal static bool Shown;

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			bool was = Shown && windowToken != null;
			if (was)
				Shown = false;
			return was;
		}
	}
}
