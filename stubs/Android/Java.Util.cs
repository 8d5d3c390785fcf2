// Stand-in for Xamarin.Android's Java.Util, Java.Net and Java.IO namespaces (Mono.Android): only the
// members the project calls. The device's locale and its one network interface come from DeviceSettings.
using System.Collections.Generic;
using System.Net;

namespace Java.Util
{
	public class Locale : Java.Lang.Object
	{
		static Locale s_Default;

		/// <summary>Takes "cs", "cs_CZ" or "cs-CZ".</summary>
		public Locale(string language)
		{
			string[] parts = language.Replace('-', '_').Split('_');
			Language = parts[0].ToLowerInvariant();
			Country = parts.Length > 1 ? parts[1].ToUpperInvariant() : "";
		}

		public string Language { get; }
		public string Country { get; }

		/// <summary>The device's locale (DeviceSettings.Locale) until the app sets another.</summary>
		public static Locale Default
		{
			get => s_Default ?? (s_Default = new Locale(Android.DeviceSettings.Locale));
			set => s_Default = value;
		}

		internal static void Reset() => s_Default = null;

		public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
	}

	public interface IEnumeration
	{
		bool HasMoreElements { get; }
		Java.Lang.Object NextElement();
	}

	internal sealed class Enumeration : Java.Lang.Object, IEnumeration
	{
		readonly Queue<Java.Lang.Object> m_Items;

		internal Enumeration(params Java.Lang.Object[] items) { m_Items = new Queue<Java.Lang.Object>(items); }

		public bool HasMoreElements => m_Items.Count > 0;

		public Java.Lang.Object NextElement() => m_Items.Dequeue();
	}
}

namespace Java.Net
{
	public class InetAddress : Java.Lang.Object
	{
		readonly byte[] m_Address;

		internal InetAddress(byte[] address) { m_Address = address; }

		public byte[] GetAddress() => (byte[])m_Address.Clone();
	}

	/// <summary>The device has one network interface, up and not loopback, whose IPv4 address is DeviceSettings.IpAddress.</summary>
	public class NetworkInterface : Java.Lang.Object
	{
		public static Java.Util.IEnumeration NetworkInterfaces => new Java.Util.Enumeration(new NetworkInterface());

		public bool IsUp => true;
		public bool IsLoopback => false;

		public Java.Util.IEnumeration InetAddresses
			=> new Java.Util.Enumeration(new InetAddress(IPAddress.Parse(Android.DeviceSettings.IpAddress).GetAddressBytes()));
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }

		public string AbsolutePath { get; }
	}
}
