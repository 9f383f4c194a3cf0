/*
 * Fetches a URL with a hand-built HTTP/1.1 GET over a raw TCP socket and returns the response body
 * as bytes. GET connects an IPv4 socket to the URL's host and port and blocks on requestDone.
 * connectCallback then runs performSyncWork, which sends the request from buildRequestString,
 * receives until the body is complete and strips the headers through processSearchHeaders. Results
 * and errors come back through instance fields and asyncCallback, and GET calls itself to follow
 * 301, 302 and 303 redirects. GETAsync runs the same blocking GET on the thread pool and hands the
 * result to a callback.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Threading;

namespace Snippets
{
	/*
		HTTP client.
		with async version
		support download
		don't make arbitrary response time limit.
	*/
	
	class DorrarenTTPClient : IDisposable
	{
		/// <summary>
		/// Every request carries Connection: Close, so the server ends the connection after one
		/// response; performSyncWork relies on that closing to finish responses that have no
		/// Content-Length.
		/// </summary>
		public DorrarenTTPClient()
		{
			headers = new Dictionary<string, string>();
			addHeader("Connection", "Close");						// no-reuse protocol!
			addHeader("User-agent", "Mozilla/5.0 (Windows NT 6.2; WOW64; rv:24.0) Gecko/20100101 Firefox/24.0");
			
			requestDone = new ManualResetEvent(false);
			sendDone = new ManualResetEvent(false);
			recvDone = new ManualResetEvent(false);
		}

		public void Dispose ()
		{
			if (requestDone != null)
				requestDone.Dispose();
			if (sendDone!=null)
				sendDone.Dispose();
			if (recvDone!=null)
				recvDone.Dispose();
		}
		
		/// <summary>
		/// An existing value is replaced only on an exact key match: the dictionary uses the
		/// default case-sensitive comparer, so "User-Agent" would be stored beside "User-agent" and
		/// both would be sent.
		/// </summary>
		public void addHeader(string header, string value)
		{
			string tmp;
			if (headers.TryGetValue(header, out tmp))
			{
				headers.Remove(header);
				headers.Add(header, value);
			}
			else 
				headers.Add(header, value);
		}
		
		public void addHeaders(Dictionary<string, string> headerDict)
		{
			foreach(string dictKey in headerDict.Keys)
			{
				addHeader(dictKey, headerDict[dictKey]);
			}
		}
		
		/// <summary>
		/// Runs when the connect completes, or is called directly from GET when ConnectAsync
		/// finishes synchronously. On a connect error or any later failure it sets requestDone so
		/// GET stops waiting, and reports the exception to asyncCallback with null data;
		/// receivedData stays null, so GET returns null.
		/// </summary>
		void connectCallback(object sender, SocketAsyncEventArgs args)
		{
			try
			{
				Socket mainSocket = (Socket)args.UserToken;
				if (args.SocketError != SocketError.Success)
					throw new SocketException((int)args.SocketError);
				performSyncWork(mainSocket);
			}
			catch (Exception e)
			{
				requestDone.Set();
				if (asyncCallback != null)
					asyncCallback(null, e);
			}
		}
		
		/// <summary>
		/// Looks for the blank line that ends the headers in everything received so far; until it
		/// arrives the outputs stay false, -1 and null and ms is untouched, so the caller keeps
		/// reading. Once found, the header text is returned, Content-Length is parsed if present,
		/// and ms is replaced by a new stream holding only the body bytes already received: with
		/// 100 bytes buffered and the blank line at index 60, 100 - 60 - 4 = 36 bytes are copied.
		/// </summary>
		void processSearchHeaders(ref MemoryStream ms, out bool headersRemoved, out int contentLength, out string requestHeaders)
		{
			headersRemoved = false;
			contentLength = -1;
			requestHeaders = null;
			
			byte[] header = ms.ToArray();
			if (header == null)
				return;
				
			String headers = Encoding.UTF8.GetString(header, 0, header.Length);
			if (headers == null)
				return;
			int headerend = headers.IndexOf("\r\n\r\n");
			if (headerend == -1)
				return;
			
			String preHeader = headers.Substring(0, headerend);
			requestHeaders = preHeader;
			int contentLenAddr = preHeader.IndexOf("Content-Length:", StringComparison.OrdinalIgnoreCase);
			if (contentLenAddr != -1)
			{
				String cl = preHeader.Substring(contentLenAddr + "Content-Length:".Length);
				int cllen = cl.IndexOf('\r');
				if (cllen != -1)
					cl = cl.Substring(0, cllen);
				contentLength = cpp.atoi(cl);
			}
		
			ms = new MemoryStream();
			ms.Write(header, headerend + 4, header.Length - headerend - 4);
			headersRemoved = true;
		}
		
		void sendCompletedCallback(object sender, SocketAsyncEventArgs args)
		{
			sendDone.Set();
		}
		
		/// <summary>
		/// A zero-byte receive adds nothing to the stream, which performSyncWork reads as the
		/// server closing. On failure errorReceiving is set before recvDone, so the waiting loop
		/// sees the flag once it wakes.
		/// </summary>
		void receiveCompletedCallback(object sender, SocketAsyncEventArgs args)
		{
			try
			{
				if (args.SocketError != SocketError.Success)
					throw new Exception("Reception error ");
				
				MemoryStream stream = args.UserToken as MemoryStream;
				stream.Write(args.Buffer, 0, args.BytesTransferred);
				
				recvDone.Set();
			}
			catch (Exception e)
			{
				errorReceiving = true;
				if (asyncCallback != null)
					asyncCallback(null, e);
				recvDone.Set();
			}
		}
		
		void performSyncWork(Socket socket)
		{
			bool headersRemoved = false;
			int clVal = 0;
			String requestHeaders = null;
		
			byte[] buffer = new byte[16384];
			try
			{
		
				SocketAsyncEventArgs sendArg2 = new SocketAsyncEventArgs();
				sendArg2.SetBuffer(dataToSendToWebServer, 0, dataToSendToWebServer.Length);
				sendArg2.Completed += sendCompletedCallback;
				sendDone.Reset();
				// SendAsync returns false when it completed synchronously, and then no Completed
				// event is raised, so the callback is called by hand; otherwise sendDone would
				// never be set.
				if (!socket.SendAsync(sendArg2)) sendCompletedCallback(socket, sendArg2);
				sendDone.WaitOne();
			
				MemoryStream ms = new MemoryStream();
				// Keeps receiving while the headers are incomplete, while there is no
				// Content-Length (clVal stays -1), or while the body is shorter than
				// Content-Length. The stream read in each pass may be a new body-only stream
				// swapped in by processSearchHeaders.
				do
				{
					SocketAsyncEventArgs recvArg2 = new SocketAsyncEventArgs();
					recvArg2.SetBuffer(buffer, 0, buffer.Length);
					recvArg2.Completed += receiveCompletedCallback;
					recvArg2.UserToken = ms;
					
					long oldLength = ms.Length;
					recvDone.Reset();
					if (!socket.ReceiveAsync(recvArg2)) receiveCompletedCallback(socket, recvArg2);
					recvDone.WaitOne();
					
					if (errorReceiving)
					{
						socket.Close();
						requestDone.Set();
						return;
					}
					
					// If the stream did not grow, the connection has closed, and whatever body has
					// arrived is returned.
					if (ms.Length == oldLength)
						break;
					
					if (!headersRemoved)
					{
						processSearchHeaders(ref ms, out headersRemoved, out clVal, out requestHeaders);
					}
				}
				while (!headersRemoved || clVal < 0 || ms.Length < clVal);

				receivedData = ms.ToArray();
				receivedHeaders = requestHeaders;
		
				socket.Close();

				requestDone.Set();
			} catch (Exception e)
			{
				if (asyncCallback != null)
					asyncCallback(null, e);
				requestDone.Set();
			}
		}
		
		byte[] buildRequestString(string url)
		{
			Uri uriobj = new Uri(url);
			String host = uriobj.Host;
			String pq = uriobj.PathAndQuery;
			String req = "";
			req += String.Format("GET {0} HTTP/1.1\r\n", pq);
			req += "Host: " + host + "\r\n";
			foreach (KeyValuePair<string, string> pair in headers)
			{ 
				req += String.Format("{0}: {1}\r\n", pair.Key, pair.Value);
			}
			req += "\r\n";
			return Encoding.UTF8.GetBytes(req);
		}
		
		private Dictionary<string, string> headers;
		private ManualResetEvent requestDone;
		private ManualResetEvent sendDone;
		private ManualResetEvent recvDone;
		private byte[] dataToSendToWebServer;
		private byte[] receivedData;
		private String receivedHeaders;
		private bool errorReceiving;
		private Action<byte[], Exception> asyncCallback;
		
		/// <summary>
		/// Only the status line, up to the first carriage return, is checked for 301, 302 or 303
		/// under HTTP/1.1. The target is the text after "Location: " (matched case-sensitively with
		/// one space, hence the offset of 10) up to the next carriage return; any other response
		/// gives null.
		/// </summary>
		string checkHeaderRedirection(String headers)
		{
			if (String.IsNullOrEmpty(headers))
				return null;
				
			int crAddr = headers.IndexOf('\r');
			if (crAddr == -1)
				return null;
				
			if (headers.IndexOf("HTTP/1.1 301", 0, crAddr) != -1 || 
				headers.IndexOf("HTTP/1.1 302", 0, crAddr) != -1 || 
				headers.IndexOf("HTTP/1.1 303", 0, crAddr) != -1)
			{
				int lcAddr = headers.IndexOf("Location: ");
				if (lcAddr == -1)
					return null;
					
				int nlAddr = headers.IndexOf('\r', lcAddr);
				if (nlAddr == -1)
					return null;
					
				return headers.Substring(lcAddr + 10, nlAddr - (lcAddr + 10));
			}
			return null;
		}
		
		public byte[] GET(string url, Action<byte[], Exception> callbackFunc = null, int redirectCount = 0)
		{
			try 
			{
				Uri uri = new Uri(url);
				
				String host = uri.Host;
				int port = uri.Port;
				
				asyncCallback = callbackFunc;
			
				dataToSendToWebServer = buildRequestString(url);
			
				DnsEndPoint end = new DnsEndPoint(host, port);
							
				Socket mainSocket = null;
				mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			
				receivedData = null;
				errorReceiving = false;
				
				SocketAsyncEventArgs conn = new SocketAsyncEventArgs();
				conn.RemoteEndPoint = end;
				conn.UserToken = mainSocket;
				conn.Completed += connectCallback;

				requestDone.Reset();
				if (!mainSocket.ConnectAsync(conn)) connectCallback(mainSocket, conn);
				requestDone.WaitOne();
				
				if (receivedData == null)
					return null;
					
				// Process redirections?
				String redUrl = checkHeaderRedirection(receivedHeaders);
				if (redUrl != null)
				{
					// Counts 0, 1 and 2 follow the redirect, so at most three redirects are
					// followed and the fourth response is returned as it is.
					if (redirectCount > 2)
						return receivedData;
					return GET(redUrl, callbackFunc, redirectCount + 1);					
				} else
				{
					return receivedData;
				}
			} catch (Exception e)
			{
				if (asyncCallback != null)
					asyncCallback(null, e);
				return null;
			}
		}
		
		/*
			Async version.
		*/
		
		public void GETAsync(string url, Action<byte[], Exception> callbackFunc)
		{
			GetAsyncObject obj = new GetAsyncObject();
			obj.url = url;
			obj.callbackFunc = callbackFunc;
			ThreadPool.QueueUserWorkItem(realGETAsync, obj);
		}
		
		/// <summary>
		/// GET reports its own errors through asyncCallback, which it set to this same callback, so
		/// here the callback is called only for a non-null result.
		/// </summary>
		void realGETAsync(Object obj)
		{
			GetAsyncObject gao = (GetAsyncObject)obj;
			if (gao == null)
				return;
				
			try
			{
				byte[] result = GET(gao.url, gao.callbackFunc);
				if (result != null && gao.callbackFunc != null)
					gao.callbackFunc(result, null);
			}
			catch (Exception e)
			{
				gao.callbackFunc(null, e);
			}
		}
		
		private class GetAsyncObject
		{
			public string url;
			public Action<byte[], Exception> callbackFunc;
		}
	}
}
