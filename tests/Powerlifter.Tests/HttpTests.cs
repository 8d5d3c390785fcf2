using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Powerlifter.Network.Http;
using Xunit;

namespace Powerlifter.Tests
{
	// The test's own server on 127.0.0.1 only; it answers at most a few requests and stops with the test.
	public sealed class HttpTests : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly Thread m_Thread;
		readonly string m_Url;

		public HttpTests()
		{
			m_Url = "http://127.0.0.1:" + FreePort() + "/";
			m_Listener.Prefixes.Add(m_Url);
			m_Listener.Start();
			m_Thread = new Thread(Serve) { IsBackground = true };
			m_Thread.Start();
		}

		static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		void Serve()
		{
			for (int i = 0; i < 10 && m_Listener.IsListening; i++)
			{
				HttpListenerContext ctx;
				try { ctx = m_Listener.GetContext(); }
				catch (Exception) { return; }
				if (ctx.Request.Url.AbsolutePath == "/forward")
				{
					new Thread(() => Forward(ctx)).Start();
					continue;
				}
				string body;
				using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.ASCII))
					body = reader.ReadToEnd();
				var answer = ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + "|" + ctx.Request.Headers["X-Meet"]
					+ "|" + ctx.Request.UserAgent + "|" + ctx.Request.ContentType + "|" + body;
				ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
				var data = Encoding.UTF8.GetBytes(answer);
				ctx.Response.OutputStream.Write(data, 0, data.Length);
				ctx.Response.Close();
			}
		}

		void Forward(HttpListenerContext ctx)
		{
			using (var ms = new MemoryStream())
			{
				ctx.Response.StatusCode = (int)NewClient().Forward(m_Url + "echo", ctx.Request, ms);
				ms.WriteTo(ctx.Response.OutputStream);
				ctx.Response.Close();
			}
		}

		public void Dispose()
		{
			m_Listener.Close();
		}

		static HttpClient NewClient()
		{
			return new HttpClient { Proxy = null, Timeout = 5000 };
		}

		[Fact]
		public void GetReturnsStatusBodyAndSendsHeaders()
		{
			var client = NewClient();
			client.CustomHeaders["X-Meet"] = "Plzen";
			var query = new NameValueCollection { { "lifter", "Jan Novak" }, { "lot", "7" } };
			var status = client.Get(m_Url + "results", query, out string body, Encoding.UTF8);
			Assert.Equal(HttpStatusCode.OK, status);
			Assert.Equal("GET /results?lifter=Jan%20Novak&lot=7|Plzen|" + HttpUserAgent.IE6 + "||", body);
		}

		[Fact]
		public void PostSendsFormData()
		{
			var data = new NameValueCollection { { "name", "Jan Novak" }, { "total", "700" } };
			var status = NewClient().Post(m_Url + "submit", data, out byte[] output);
			Assert.Equal(HttpStatusCode.OK, status);
			Assert.Equal("POST /submit||" + HttpUserAgent.IE6 + "|application/x-www-form-urlencoded|name=Jan%20Novak&total=700", Encoding.UTF8.GetString(output));
			// the server passes the request it received on, body included
			status = NewClient().Post(m_Url + "forward", data, out output);
			Assert.Equal(HttpStatusCode.OK, status);
			Assert.Equal("POST /echo||" + HttpUserAgent.IE6 + "|application/x-www-form-urlencoded|name=Jan%20Novak&total=700", Encoding.UTF8.GetString(output));
		}

		[Fact]
		public void ErrorStatusIsReturnedWithoutBody()
		{
			var status = NewClient().Get(m_Url + "missing", out string body, Encoding.UTF8);
			Assert.Equal(HttpStatusCode.NotFound, status);
			Assert.Null(body);
		}

		[Fact]
		public void RefusedConnectionThrowsWebException()
		{
			var ex = Assert.Throws<WebException>(() => NewClient().Get("http://127.0.0.1:" + FreePort() + "/", out byte[] _));
			Assert.Equal(WebExceptionStatus.ConnectFailure, ex.Status);
			Assert.Throws<Exception>(() => NewClient().Get("ftp://127.0.0.1/", out byte[] _));
		}

		[Fact]
		public void UrlsAndQueries()
		{
			Assert.Equal("http://h/p?a=1&b=2", HttpUtilities.AddQueryToUrl("http://h/p?a=1", "?b=2"));
			Assert.Equal("?b=2", HttpUtilities.AddQueryToUrl(null, "b=2"));
			Assert.Equal("a%20b=c%20d", HttpUtilities.GetUrlEncodedData(new NameValueCollection { { "a b", "c d" }, { "", "x" } }));
			Assert.Equal("a%26b=c%3Dd", HttpUtilities.GetUrlEncodedData(new NameValueCollection { { "a&b", "c=d" } }));
			Assert.Equal("a&nbsp;&lt;b&gt;", HttpUtilities.HtmlEncode("a <b>"));
		}
	}
}
