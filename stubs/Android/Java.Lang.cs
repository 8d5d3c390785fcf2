// Stand-in for Xamarin.Android's Java.Lang / Java.Lang.Reflect namespaces (Mono.Android): only the
// members the project calls. Reflection reaches the few Android framework methods the app asks for.
using System;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public static implicit operator Object(string value) => new String(value);

		public void Dispose()
		{
		}
	}

	public sealed class String : Object
	{
		readonly string m_Value;

		public String(string value) { m_Value = value; }

		public override string ToString() => m_Value;
	}

	public sealed class Class : Object
	{
		public string Name { get; }

		Class(string name) { Name = name; }

		public static Class ForName(string name) => new Class(name);

		public static Class FromType(Type type) => new Class(type.FullName);

		public Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes)
		{
			if (Name == "android.os.Build" && name == "getString")
				return new Reflect.Method(args => args.Length == 1 && args[0]?.ToString() == "net.hostname"
					? new String(Android.DeviceSettings.Hostname) : null);
			throw new NoSuchMethodException(Name + "." + name);
		}
	}

	public class NoSuchMethodException : System.Exception
	{
		public NoSuchMethodException(string message) : base(message) { }
	}
}

namespace Java.Lang.Reflect
{
	public sealed class Method : Java.Lang.Object
	{
		readonly Func<Java.Lang.Object[], Java.Lang.Object> m_Body;

		internal Method(Func<Java.Lang.Object[], Java.Lang.Object> body) { m_Body = body; }

		public bool Accessible { get; set; }

		public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args) => m_Body(args);
	}
}
