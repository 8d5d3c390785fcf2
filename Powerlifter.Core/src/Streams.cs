using System.IO;

namespace Powerlifter
{
	public static class Streams
	{
		public static void CopyToStream(Stream source, Stream destination)
		{
			source.CopyTo(destination);
		}

		public static byte[] ReadToBytes(Stream stream)
		{
			using (var ms = new MemoryStream())
			{
				stream.CopyTo(ms);
				return ms.ToArray();
			}
		}
	}
}
