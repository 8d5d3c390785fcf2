// Stand-in for Xamarin.Android's Android.Text.Method, Android.Accounts and Android.Provider namespaces
// (Mono.Android): only the members the project calls.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Text.Method
{
	public interface IMovementMethod
	{
	}

	/// <summary>Makes the links in a TextView clickable.</summary>
	public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
	{
		public static IMovementMethod Instance { get; } = new LinkMovementMethod();
	}
}

namespace Android.Accounts
{
	public class Account : Java.Lang.Object
	{
		public Account(string name, string type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; }
		public string Type { get; }
	}

	/// <summary>The device has no accounts; choosing one (an intent to a system screen) comes back cancelled.</summary>
	public class AccountManager : Java.Lang.Object
	{
		public static AccountManager Get(Context context) => new AccountManager();

		public Account[] GetAccounts() => new Account[0];

		public Account[] GetAccountsByType(string type) => new Account[0];

		public static Intent NewChooseAccountIntent(Account selectedAccount, IList<Account> allowableAccounts, string[] allowableAccountTypes,
			string descriptionOverrideText, string addAccountAuthTokenType, string[] addAccountRequiredFeatures, Bundle addAccountOptions)
			=> new Intent("android.accounts.CHOOSE_ACCOUNT");
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? DeviceSettings.AndroidId : null;
		}
	}
}
