// Stand-in for Xamarin.Android's Android.Runtime namespace (Mono.Android): only the members the project calls.
namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>On a phone this lets the app's resource ids override the libraries'; here the ids are fixed.</summary>
		public static void UpdateIdValues()
		{
		}
	}

	/// <summary>Marks a parameter the binding generator turned into an enum.</summary>
	[System.AttributeUsage(System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : System.Attribute
	{
	}
}
