/*
 * Callback shapes for an HttpClient connecting, transferring data with total and current byte
 * counts, and disconnecting.
 */
namespace Powerlifter.Network.Http
{
	public delegate void HttpClientConnectDelegate(HttpClient client);
	public delegate void HttpClientDataDelegate(HttpClient client, long bytesTotal, long bytesActual);
	public delegate void HttpClientDisconnectDelegate(HttpClient client);
}
