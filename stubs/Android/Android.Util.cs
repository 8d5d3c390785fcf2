// Stand-in for Xamarin.Android's Android.Util namespace (Mono.Android): only the members the project calls.
namespace Android.Util
{
	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density = 1f;
		public float ScaledDensity = 1f;
		public int WidthPixels => DeviceRuntime.DisplayWidth;
		public int HeightPixels => DeviceRuntime.DisplayHeight;
	}

	public static class TypedValue
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip: return value * metrics.Density;
				case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
				default: return value;
			}
		}
	}
}
