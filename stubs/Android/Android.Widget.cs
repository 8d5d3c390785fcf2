// Stand-in for Xamarin.Android's Android.Widget namespace (Mono.Android): only the members the project calls
// (and the widget classes its layout XML names).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public enum ToastLength { Short = 0, Long = 1 }

	public class TextView : View
	{
		string m_Text = "";

		public TextView(Context context) : base(context) { }

		public string Text
		{
			get => m_Text;
			set => m_Text = value ?? "";
		}

		public string Hint { get; set; }
		public float TextSize { get; private set; } = 14;
		public int MaxLines { get; private set; } = int.MaxValue;
		public GravityFlags Gravity { get; set; }
		public IMovementMethod MovementMethod { get; set; }
		internal Color? TextColor;

		public void SetText(int resid) => Text = Context.GetString(resid);

		public void SetTextColor(Color color) => TextColor = color;

		public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Context.Resources.DisplayMetrics);

		public void SetMaxLines(int maxLines) => MaxLines = maxLines;

		internal override void Apply(Func<string, string> attr, Resources res)
		{
			base.Apply(attr, res);
			Text = res.Resolve(attr("text")) ?? "";
			Hint = res.Resolve(attr("hint"));
			if (IsColor(attr("textColor")))
				TextColor = res.ParseColor(attr("textColor"));
			if (attr("textSize") != null)
				TextSize = res.Dimension(attr("textSize"));
		}

		internal override string Describe()
			=> " \"" + Text.Replace("\r", "").Replace("\n", " | ") + "\"" + (Text.Length == 0 && Hint != null ? " (" + Hint + ")" : "")
				+ base.Describe() + (TextColor.HasValue ? " fg=" + TextColor : "");
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }

		internal override bool Focusable => true;
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
	}

	public class CompoundButton : Button
	{
		public CompoundButton(Context context) : base(context) { Click += (s, e) => Checked = !Checked; }

		public bool Checked { get; set; }

		internal override void Apply(Func<string, string> attr, Resources res)
		{
			base.Apply(attr, res);
			Checked = attr("checked") == "true";
		}

		internal override string Describe() => (Checked ? " [x]" : " [ ]") + base.Describe();
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }

		public Orientation Orientation { get; set; }

		internal override ViewGroup.LayoutParams NewLayoutParams(int width, int height) => new LayoutParams(width, height);

		internal override void Apply(Func<string, string> attr, Resources res)
		{
			base.Apply(attr, res);
			if (attr("orientation") != null)
				Orientation = attr("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }

			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

			public float Weight { get; set; }
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context) { }
	}

	/// <summary>A toast goes to the device's list of toasts, which the host shows once.</summary>
	public class Toast : Java.Lang.Object
	{
		readonly string m_Text;

		Toast(string text) { m_Text = text; }

		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

		public void Show()
		{
			lock (DeviceRuntime.Toasts)
				DeviceRuntime.Toasts.Add(m_Text);
		}
	}
}
