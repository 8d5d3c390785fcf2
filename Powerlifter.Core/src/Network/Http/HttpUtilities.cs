/*
 * Static helpers that build URL-encoded and multipart form bodies, append a query string to a URL,
 * and do simple HTML and URL escaping. The escaping helpers return null for null input.
 */
using System;
using System.Text;
using System.Collections.Specialized;

namespace Powerlifter.Network.Http
{
	public class HttpUtilities
	{

		/// <summary>
		/// Joins entries with non-empty names into name=value pairs separated by '&amp;' and
		/// escapes both parts. A null value becomes empty, so {a: "x y", b: null} gives
		/// "a=x%20y&amp;b=". A key that holds several values yields them joined by commas.
		/// </summary>
		public static string GetUrlEncodedData(NameValueCollection list)
		{
			if ((list == null) || (list.Count == 0)) return String.Empty;

			StringBuilder sb = new StringBuilder();

			for (Int32 ii = 0; ii < list.Count; ii++)
			{
				String name = list.Keys[ii];
				String value = list[ii];

				if (!Strings.IsEmpty(name))
				{
					if (value == null) value = String.Empty;
					if (sb.Length > 0) sb.Append('&');
					sb.Append(HttpUtilities.UrlEncode(name));
					sb.Append('=');
					sb.Append(HttpUtilities.UrlEncode(value));
				}
			}
			return sb.ToString();
		}

		public static string GetMultipartFormData(NameValueCollection list, out string boundary)
		{
			// The boundary is built before the empty check because it is an out parameter. It
			// combines the current tick count with a random number from 1000 to 999998.
			string hex = new Random().Next(1000, 999999).ToString();
			boundary = "B-" + DateTime.Now.Ticks.ToString() + "-" + hex;

			// A null or empty list returns an empty body with no closing delimiter.
			if ((list == null) || (list.Count == 0)) return String.Empty;

			StringBuilder sb = new StringBuilder();

			for (Int32 ii = 0; ii < list.Count; ii++)
			{
				String name = list.Keys[ii];
				String value = list[ii];

				if (!Strings.IsEmpty(name))
				{
					if (value == null) value = String.Empty;
					sb.Append("--");
					sb.Append(boundary);
					sb.Append("\r\n");
					sb.Append(@"Content-Disposition: form-data; name=""");
					sb.Append(name);
					sb.Append("\"\r\n\r\n");
					sb.Append(value);
					sb.Append("\r\n");
				}
			}
			sb.Append("--");
			sb.Append(boundary);
			sb.Append("--\r\n");

			return sb.ToString();
		}

		/// <summary>
		/// Appends the query after '?', or after '&amp;' when the URL already has a '?', and drops
		/// a leading '?' from the query: "page?x=1" plus "?a=1" gives "page?x=1&amp;a=1", and an
		/// empty URL gives just "?a=1".
		/// </summary>
		public static string AddQueryToUrl(string AUrl, string AQuery)
		{
			string url = (AUrl == null) ? "" : AUrl.Trim();
			string query = (AQuery == null) ? "" : AQuery.Trim();
			if ((url.Length == 0) && (query.Length == 0)) return "";
			else if ((url.Length > 0) && (query.Length == 0)) return url;
			else
			{
				if (query.StartsWith("?"))
					query = query.Substring(1);

				if ((url.Length == 0) && (query.Length > 0)) return ("?" + query);
				else
					if (url.IndexOf("?") >= 0)
						return (url + "&" + query);
					else
						return (url + "?" + query);
			}
		}

		public static string AddQueryToUrl(string AUrl, NameValueCollection AQuery)
		{
			string query = HttpUtilities.GetUrlEncodedData(AQuery);
			return AddQueryToUrl(AUrl, query);
		}

		public static string HtmlDecode(string AText)
		{
			if (AText == null) return null;
			return AText.Replace("&nbsp;", " ").Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">");
		}

		public static string HtmlEncode(string AText)
		{
			if (AText == null) return null;
			// '&' is replaced first so that the '&' in entities added later is not escaped a
			// second time.
			return AText.Replace("&", "&amp;").Replace(" ", "&nbsp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		public static string UrlDecode(string AText)
		{
			if (AText == null) return null;
			return Uri.UnescapeDataString(AText);
		}

		public static string UrlEncode(string AText)
		{
			if (AText == null) return null;
			return Uri.EscapeDataString(AText);
		}
	}
}
