using System;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Powerlifter
{
	/// <summary>
	///   Access to the resources embedded in an assembly.
	/// </summary>
	public static class ResUtils
	{
		/// <summary>
		///   Opens the resource <paramref name="name"/> that lies beside <paramref name="type"/> (in its namespace).
		/// </summary>
		public static Stream GetStream(Type type, string name)
		{
			return GetStream(type.Assembly, type.Namespace + "." + name);
		}

		public static Stream GetStream(Assembly assembly, string name)
		{
			return assembly.GetManifestResourceStream(name) ?? throw new FileNotFoundException("Resource not found: " + name, name);
		}

		/// <summary>
		///   Returns the string <paramref name="name"/>, or null where the resources hold none.
		/// </summary>
		public static string GetString(ResourceManager manager, string name)
		{
			return manager.GetString(name);
		}
	}
}
