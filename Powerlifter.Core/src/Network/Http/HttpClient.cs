/*
 * Wraps HttpWebRequest to send HEAD, GET, POST and forwarded requests, with one set of cookies,
 * client certificates, credentials, proxy and custom headers shared by every request that Create
 * builds. The Get and Post overloads pass their arguments down to one stream-based worker per
 * verb. Forward, Get and Post copy the response body to the caller's stream in chunks while
 * raising DataReceived, then merge the response cookies and return the status code. A WebException
 * that carries a response becomes a returned status code, and one without a response is rethrown.
 * While IgnoreCertificatePolicy is set, each worker calls NullCertificatePolicy.Attach before the
 * response is read and Dettach in a finally block.
 */
#region Using Directives

using System;
using System.Collections.Specialized;
using System.Net;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography.X509Certificates;

using Powerlifter.Security;

#endregion

namespace Powerlifter.Network.Http
{
	public class HttpClient
	{
		/// <summary>
		/// Every certificate in this collection is copied onto each request in Create.
		/// </summary>
		protected X509CertificateCollection FCertificates;
		/// <summary>
		/// One container is handed to every request and also filled by UpdateCookies, so cookies
		/// from one response are sent with later calls.
		/// </summary>
		protected CookieContainer FCookies;

		public X509CertificateCollection Certificates { get { return FCertificates; } }
		public CookieContainer Cookies { get { return FCookies; } }

		/// <summary>
		/// The public fields below are read only when Create builds a request, so changing them
		/// affects later requests, not one already built.
		/// </summary>
		public ICredentials Credentials;
		public bool IgnoreCertificatePolicy;
		/// <summary>
		/// Zero or less turns automatic redirects off; a positive value caps how many are followed.
		/// </summary>
		public int MaxAutoRedirections;
		public IWebProxy Proxy;
		public string Referer;
		public string UserAgent;
		/// <summary>
		/// Milliseconds, as HttpWebRequest.Timeout expects; the default 15000 is 15 seconds.
		/// </summary>
		public int Timeout;

		/// <summary>
		/// The case-insensitive comparer lets the "Accept" lookup in Create match a key added as
		/// "accept".
		/// </summary>
		protected NameValueCollection m_CustomHeaders;
		public NameValueCollection CustomHeaders { get { return m_CustomHeaders; } }

		public static IWebProxy DefaultWebProxy { get { return HttpWebRequest.DefaultWebProxy; } }

		public event HttpClientConnectDelegate Connected;
		public event HttpClientConnectDelegate Disconnected;

		public event HttpClientDataDelegate DataReceived;
		public event HttpClientDataDelegate DataSent;

		protected void OnConnected() { if (Connected != null) Connected(this); }
		protected void OnDisconnected() { if (Disconnected != null) Disconnected(this); }

		/// <summary>
		/// bytesTotal comes from ContentLength, which is -1 when the response has no Content-Length
		/// header.
		/// </summary>
		protected void OnDataReceived(Int64 bytesTotal, Int64 bytesActual) { if (DataReceived != null) DataReceived(this, bytesTotal, bytesActual); }
		protected void OnDataSent(Int64 bytesTotal, Int64 bytesActual) { if (DataSent != null) DataSent(this, bytesTotal, bytesActual); }

		
		public HttpClient()
		{
			FCertificates = new X509CertificateCollection();
			FCookies = new CookieContainer();
			Credentials = CredentialCache.DefaultCredentials;
			IgnoreCertificatePolicy = false;
			MaxAutoRedirections = 3;
			Proxy = DefaultWebProxy;
			UserAgent = HttpUserAgent.IE6;
			Timeout = 15000;
			m_CustomHeaders = new NameValueCollection(StringComparer.CurrentCultureIgnoreCase);
		}

		protected virtual HttpWebRequest Create(string AUrl)
		{
			// The Uri constructor throws for malformed or relative strings; only http and https
			// get past the scheme check.
			Uri uri = new Uri(AUrl);
			if ((uri.Scheme != Uri.UriSchemeHttp) && (uri.Scheme != Uri.UriSchemeHttps))
				throw new Exception("URI Scheme '" + uri.Scheme + "' isn't supported!");

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
			// Without the Expect: 100-continue handshake, a POST body is sent at once instead of
			// after the server's interim reply.
			req.ServicePoint.Expect100Continue = false;

			foreach (X509Certificate Cert in FCertificates)
				req.ClientCertificates.Add(Cert);

			req.CookieContainer = FCookies;
			req.Credentials = Credentials;
			req.PreAuthenticate = true;
			req.AllowAutoRedirect = MaxAutoRedirections > 0;
			// HttpWebRequest rejects a maximum of zero or less, so 1 is stored when redirects are
			// off even though it is then unused.
			req.MaximumAutomaticRedirections = MaxAutoRedirections > 0 ? MaxAutoRedirections : 1;
			req.Proxy = Proxy;
			req.Referer = Referer;
			req.UserAgent = UserAgent;
			// Each response closes its connection, so no socket is kept between calls.
			req.KeepAlive = false;
			req.SendChunked = false;
			req.Timeout = Timeout;

			// Accept is a restricted header that must be set through the Accept property, so it is
			// kept out of the Headers collection below.
			bool hasAccept = m_CustomHeaders["Accept"] != null;
			if (hasAccept)
				req.Accept = m_CustomHeaders["Accept"];

			if (m_CustomHeaders.Count > 0)
				if (!hasAccept)
					req.Headers.Add(m_CustomHeaders);
				else
					for (Int32 ii = 0; ii < m_CustomHeaders.Count; ii++)
					{
						String key = m_CustomHeaders.Keys[ii];
						if (key != "Accept")
							req.Headers.Add(key, m_CustomHeaders[ii]);
					}

			return req;
		}

		/// <summary>
		/// Called on both success and error responses, so cookies set alongside a 4xx or 5xx status
		/// are kept too.
		/// </summary>
		protected void UpdateCookies(HttpWebResponse res)
		{
			if (res.Cookies == null) return;

			foreach (Cookie Cookie in res.Cookies)
				FCookies.Add(Cookie);
		}

		public virtual HttpStatusCode Head(string AUrl, NameValueCollection AQuery)
		{
			// Attach runs before the try, so Dettach in the finally block only runs after Attach
			// succeeded.
			if (IgnoreCertificatePolicy)
				NullCertificatePolicy.Attach();

			try
			{
				string url = HttpUtilities.AddQueryToUrl(AUrl, AQuery);
				HttpWebRequest req = Create(url);
				req.Method = "HEAD";
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				{
					// A HEAD response has no body, so the declared length is reported as both
					// total and received in one event.
					OnDataReceived(res.ContentLength, res.ContentLength);

					try
					{
						UpdateCookies(res);
						return res.StatusCode;
					}
					finally
					{
						res.Close();
					}
				}
			}
			catch (WebException e)
			{
				// No response object means the request never got a reply, such as a timeout or
				// connection failure, so the exception goes to the caller.
				if (e.Response == null)
					throw e;
				// An HTTP error status such as 404 is returned as HttpStatusCode.NotFound instead
				// of being thrown.
				using (HttpWebResponse res = (HttpWebResponse)e.Response)
				{
					UpdateCookies(res);
					return res.StatusCode;
				}
			}
			finally
			{
				if (IgnoreCertificatePolicy)
					NullCertificatePolicy.Dettach();
			}
		}

		public virtual HttpStatusCode Head(string AUrl)
		{
			return Head(AUrl, null);
		}

		public virtual HttpStatusCode Get(string AUrl, NameValueCollection AQuery, Stream AOutput)
		{
			if (IgnoreCertificatePolicy)
				NullCertificatePolicy.Attach();

			try
			{
				string url = HttpUtilities.AddQueryToUrl(AUrl, AQuery);
				HttpWebRequest req = Create(url);
				req.Method = "GET";
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				{
					// A first event with 0 received lets listeners see the expected size before
					// any data arrives.
					OnDataReceived(res.ContentLength, 0);

					try
					{
						Int64 dataReceived = 0;
						Byte[] buffer = new Byte[32768];
						Int32 len;
						Stream src = res.GetResponseStream();
						// Each read returns at most 32768 bytes; for a 70000-byte body that
						// arrives in full reads, the events report 32768, 65536 and 70000
						// received.
						while ((len = src.Read(buffer, 0, buffer.Length)) > 0)
						{
							AOutput.Write(buffer, 0, len);
							dataReceived += len;
							OnDataReceived(res.ContentLength, dataReceived);
						}
						UpdateCookies(res);
						return res.StatusCode;
					}
					finally
					{
						res.Close();
					}
				}
			}
			catch (WebException e)
			{
				// On the error path nothing is written to AOutput, so the caller's stream holds no
				// body for error statuses.
				if (e.Response == null)
					throw e;

				using (HttpWebResponse res = (HttpWebResponse)e.Response)
				{
					UpdateCookies(res);
					return res.StatusCode;
				}
			}
			finally
			{
				if (IgnoreCertificatePolicy)
					NullCertificatePolicy.Dettach();
			}
		}

		public virtual HttpStatusCode Get(string AUrl, NameValueCollection AQuery, out byte[] AOutput)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// For an error status the worker writes nothing, so AOutput ends up an empty array
				// rather than null.
				HttpStatusCode result = Get(AUrl, AQuery, ms);
				ms.Seek(0, SeekOrigin.Begin);
				AOutput = ms.ToArray();
				return result;
			}
		}

		public virtual HttpStatusCode Get(string AUrl, NameValueCollection AQuery, out string AOutput, Encoding AEncoding)
		{
			Byte[] data = null;
			HttpStatusCode result = Get(AUrl, AQuery, out data);
			// Only 200 is decoded; any other status, including other 2xx codes, gives a null
			// string.
			if (result == HttpStatusCode.OK)
			{
				AOutput = AEncoding.GetString(data, 0, data.Length);
				return result;
			}

			AOutput = null;
			return result;
		}

		public virtual HttpStatusCode Get(string AUrl, Stream AOutput)
		{
			return Get(AUrl, null, AOutput);
		}

		public virtual HttpStatusCode Get(string AUrl, out byte[] AOutput)
		{
			return Get(AUrl, null, out AOutput);
		}

		public virtual HttpStatusCode Get(string AUrl, out string AOutput, Encoding AEncoding)
		{
			return Get(AUrl, null, out AOutput, AEncoding);
		}


		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, Stream AData, string AContentType, Stream AOutput)
		{
			if (IgnoreCertificatePolicy)
				NullCertificatePolicy.Attach();

			try
			{
				string url = HttpUtilities.AddQueryToUrl(AUrl, AQuery);
				HttpWebRequest req = Create(url);
				req.Method = "POST";
				req.ContentType = AContentType;
				// Reading Length requires a stream that supports it, such as a MemoryStream or
				// FileStream; otherwise NotSupportedException is thrown here.
				req.ContentLength = AData.Length;

				// The body is uploaded in full before GetResponse is called; the using block
				// disposes the request stream after the explicit Close.
				using (Stream dest = req.GetRequestStream())
				{
					Streams.CopyToStream(AData, dest);
					dest.Flush();
					dest.Close();
				}

				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				{
					OnDataReceived(res.ContentLength, 0);

					try
					{
						Int64 dataReceived = 0;
						Byte[] buffer = new Byte[32768];
						Int32 len;
						Stream src = res.GetResponseStream();
						while ((len = src.Read(buffer, 0, buffer.Length)) > 0)
						{
							AOutput.Write(buffer, 0, len);
							dataReceived += len;
							OnDataReceived(res.ContentLength, dataReceived);
						}
						UpdateCookies(res);
						return res.StatusCode;
					}
					finally
					{
						res.Close();
					}
				}
			}
			catch (WebException e)
			{
				if (e.Response == null)
					throw e;
				using (HttpWebResponse res = (HttpWebResponse)e.Response)
				{
					UpdateCookies(res);
					return res.StatusCode;
				}
			}
			finally
			{
				if (IgnoreCertificatePolicy)
					NullCertificatePolicy.Dettach();
			}
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, Stream AData, Stream AOutput)
		{
			return Post(AUrl, AQuery, AData, "application/x-www-form-urlencoded", AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, Stream AData, Stream AOutput)
		{
			return Post(AUrl, null, AData, "application/x-www-form-urlencoded", AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, NameValueCollection AData, string AContentType, Stream AOutput)
		{
			// Encoding.ASCII turns any character outside ASCII into '?', so the encoded form data
			// must already be ASCII.
			string data = HttpUtilities.GetUrlEncodedData(AData);
			// A MemoryStream reports Length, which the stream worker needs for ContentLength.
			using (
				MemoryStream MS = new MemoryStream(
					Encoding.ASCII.GetBytes(data)
				)
			)
				return Post(AUrl, AQuery, MS, AContentType, AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, NameValueCollection AData, Stream AOutput)
		{
			return Post(AUrl, AQuery, AData, "application/x-www-form-urlencoded", AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AData, Stream AOutput)
		{
			return Post(AUrl, null, AData, "application/x-www-form-urlencoded", AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, Stream AData, string AContentType, out byte[] AOutput)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				HttpStatusCode result = Post(AUrl, AQuery, AData, AContentType, ms);
				ms.Seek(0, SeekOrigin.Begin);
				AOutput = ms.ToArray();
				return result;
			}
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, Stream AData, out byte[] AOutput)
		{
			return Post(AUrl, AQuery, AData, "application/x-www-form-urlencoded", out AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, Stream AData, out byte[] AOutput)
		{
			return Post(AUrl, null, AData, "application/x-www-form-urlencoded", out AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, NameValueCollection AData, string AContentType, out byte[] AOutput)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				HttpStatusCode result = Post(AUrl, AQuery, AData, AContentType, ms);
				ms.Seek(0, SeekOrigin.Begin);
				AOutput = ms.ToArray();
				return result;
			}
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AQuery, NameValueCollection AData, out byte[] AOutput)
		{
			return Post(AUrl, AQuery, AData, "application/x-www-form-urlencoded", out AOutput);
		}

		public virtual HttpStatusCode Post(string AUrl, NameValueCollection AData, out byte[] AOutput)
		{
			return Post(AUrl, null, AData, "application/x-www-form-urlencoded", out AOutput);
		}

		/// <summary>
		/// Copies only the method, content type and, for POST, the body from the incoming request;
		/// other incoming headers are not forwarded and the client's own defaults apply.
		/// </summary>
		public virtual HttpStatusCode Forward(string AUrl, HttpListenerRequest AOriginal, Stream AOutput)
		{
			// forwards the request using 
			// all defaults (certificates, cookies, etc)
			HttpWebRequest req = Create(AUrl);
			req.Method = AOriginal.HttpMethod;
			req.ContentType = AOriginal.ContentType;

			if (req.Method.ToUpper() == "POST")
			{
				// ContentLength64 is the length the incoming request declared; the copied body has
				// to match it.
				req.ContentLength = AOriginal.ContentLength64;

				// The listener request's input stream is closed and disposed once its body has
				// been copied.
				using (Stream src = AOriginal.InputStream)
				{
					using (Stream dest = req.GetRequestStream())
					{
						Streams.CopyToStream(src, dest);
						dest.Flush();
						dest.Close();
					}
					src.Close();
				}
			}

			if (IgnoreCertificatePolicy)
				NullCertificatePolicy.Attach();

			try
			{
				// The response path matches the Get worker: chunked copy to AOutput with
				// DataReceived events, cookie merge and the status code returned.
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				{
					OnDataReceived(res.ContentLength, 0);

					try
					{
						Int64 dataReceived = 0;
						Byte[] buffer = new Byte[32768];
						Int32 len;
						Stream src = res.GetResponseStream();
						while ((len = src.Read(buffer, 0, buffer.Length)) > 0)
						{
							AOutput.Write(buffer, 0, len);
							dataReceived += len;
							OnDataReceived(res.ContentLength, dataReceived);
						}
						UpdateCookies(res);
						return res.StatusCode;
					}
					finally
					{
						res.Close();
					}
				}
			}
			catch (WebException e)
			{
				// As in the other workers, only failures without any HTTP response are rethrown.
				if (e.Response == null)
					throw e;
				using (HttpWebResponse res = (HttpWebResponse)e.Response)
				{
					UpdateCookies(res);
					return res.StatusCode;
				}
			}
			finally
			{
				if (IgnoreCertificatePolicy)
					NullCertificatePolicy.Dettach();
			}
		}
	}
}
