// Stand-in for Xamarin.Android's Android.Content namespace (Mono.Android): only the members the project calls.
namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string VibratorService = "vibrator";

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case VibratorService: return new Android.OS.Vibrator();
				default: return null;
			}
		}
	}

	public class ContextWrapper : Context
	{
	}
}
