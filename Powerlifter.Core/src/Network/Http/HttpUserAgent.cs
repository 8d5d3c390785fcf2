/*
 * Holds a fixed User-Agent string that HttpClient uses by default.
 */
namespace Powerlifter.Network.Http
{
	public abstract class HttpUserAgent
	{
		public const string IE6 = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";

	}
}
