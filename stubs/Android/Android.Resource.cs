// Stand-in for Xamarin.Android's Android.Resource and Android.Manifest classes (Mono.Android): the
// platform's own resource ids and permission names that the project uses.
namespace Android
{
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Content = 16908290;
			public const int Home = 16908332;
		}

		public sealed class Drawable
		{
			public const int IcDialogAlert = 17301543;
			public const int IcDialogInfo = 17301659;
		}
	}

	public sealed class Manifest
	{
		public sealed class Permission
		{
			public const string GetAccounts = "android.permission.GET_ACCOUNTS";
		}
	}
}
