// Stand-in for the game's own server (online.gameserver.example, online.example, ads.example): a plain HTTP server on
// 127.0.0.1 that keeps each request it receives and answers it in the KML form the client reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
	public static class GameServer
	{
		//! The port of the setting's default address (http://127.0.0.1:8642/).
		public const int DefaultPort = 8642;

		public class Request
		{
			public string method, page, tag, uid;
			public int oid = -1;
			public Dictionary<string, string> query = new Dictionary<string, string>();
			public byte[] body;
			public string bodyText { get { return Encoding.UTF8.GetString(body); } }
		}

		static readonly List<Request> record = new List<Request>();
		static readonly Dictionary<string, int> onlineIDs = new Dictionary<string, int>();
		static int lastOnlineID;
		static TcpListener listener;

		//! The country that hello answers for a client's address (the real server looks it up); none unless a test sets one.
		public static readonly Dictionary<string, string> countryByAddress = new Dictionary<string, string>();
		//! Files and pages served, by path; any other .php page answers empty, any other path is not found.
		public static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		//! What hello answers for wifi play and in-app purchases being offered.
		public static bool wifiAllowed = true, inAppAllowed = true;
		//! How far ahead of this machine's clock the server's runs; a status that every request is answered with while set (a test sets them).
		public static TimeSpan clockOffset;
		public static int failWith;

		public static string baseAddress { get; private set; }
		public static bool isRunning { get { return listener != null; } }

		//! Listens on 127.0.0.1 (port 0: any free one) and returns the base address.
		public static string start(int port = 0)
		{
			lock (record)
			{
				if (listener != null)
					return baseAddress;
				TcpListener l = new TcpListener(IPAddress.Loopback, port);
				l.Start();
				listener = l;
				baseAddress = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
				Task.Run(() => acceptLoop(l));
				return baseAddress;
			}
		}

		public static void stop()
		{
			lock (record)
			{
				if (listener != null)
					listener.Stop();
				listener = null;
			}
		}

		//! For the program's start: runs the stand-in unless TORDENO_SERVER names an address outside this machine.
		public static void startIfLocal()
		{
			string setting = Environment.GetEnvironmentVariable("TORDENO_SERVER");
			int port = DefaultPort;
			if (!string.IsNullOrWhiteSpace(setting))
			{
				Uri uri;
				if (!Uri.TryCreate(setting.Trim(), UriKind.Absolute, out uri) || !uri.IsLoopback)
					return;
				port = uri.Port;
			}
			try
			{
				start(port);
			}
			catch (SocketException e)
			{
				Console.Error.WriteLine("Game server stand-in not started: " + e.Message);
			}
		}

		//! The requests received so far, in order.
		public static Request[] received()
		{
			lock (record)
				return record.ToArray();
		}

		public static void clearReceived()
		{
			lock (record)
				record.Clear();
		}

		static async Task acceptLoop(TcpListener l)
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = await l.AcceptTcpClientAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => serve(client));
			}
		}

		static void serve(TcpClient client)
		{
			try
			{
				using (client)
				using (NetworkStream stream = client.GetStream())
				{
					stream.ReadTimeout = 10000;
					string[] head = readHead(stream).Split("\r\n");
					string[] requestLine = head[0].Split(' ');
					if (requestLine.Length < 2)
						return;
					int length = 0;
					foreach (string line in head)
						if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
							int.TryParse(line.Substring(15).Trim(), out length);
					byte[] body = new byte[length];
					for (int n = 0, r; n < length; n += r)
						if ((r = stream.Read(body, n, length - n)) == 0)
							return;

					Request req = parse(requestLine[0], requestLine[1], body);
					lock (record)
						record.Add(req);

					int status;
					byte[] answer = answerTo(req, ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString(), out status);
					byte[] header = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
						status, status == 200 ? "OK" : "Not Found", answer.Length));
					stream.Write(header, 0, header.Length);
					stream.Write(answer, 0, answer.Length);
				}
			}
			catch (Exception)
			{
			}
		}

		static string readHead(Stream stream)
		{
			StringBuilder sb = new StringBuilder();
			while (sb.Length < 16384 && !sb.ToString().EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0)
					break;
				sb.Append((char)b);
			}
			return sb.ToString();
		}

		static Request parse(string method, string target, byte[] body)
		{
			Request req = new Request { method = method, body = body };
			int q = target.IndexOf('?');
			req.page = Uri.UnescapeDataString((q < 0 ? target : target.Substring(0, q)).TrimStart('/'));
			if (q >= 0)
				foreach (string pair in target.Substring(q + 1).Split('&'))
				{
					int e = pair.IndexOf('=');
					if (e > 0)
						req.query[Uri.UnescapeDataString(pair.Substring(0, e))] = Uri.UnescapeDataString(pair.Substring(e + 1));
				}
			string oid;
			req.query.TryGetValue("tag", out req.tag);
			req.query.TryGetValue("uid", out req.uid);
			if (req.query.TryGetValue("oid", out oid))
				int.TryParse(oid, out req.oid);
			return req;
		}

		static byte[] answerTo(Request req, string address, out int status)
		{
			status = failWith == 0 ? 200 : failWith;
			if (status != 200)
				return new byte[0];
			if (req.page == "hello.php")
				return Encoding.UTF8.GetBytes(hello(req, address));
			if (req.page.EndsWith("requestAdAndroid.php"))
				return Encoding.UTF8.GetBytes("{id}-1\n");	// no ad to serve
			byte[] data = null;
			lock (files)
				if (files.TryGetValue(req.page, out data) || req.page.EndsWith(".php"))
					return data ?? new byte[0];
			status = 404;
			return new byte[0];
		}

		//! The client's online id (a new one if it has none), its country, the server's time and what it may offer.
		static string hello(Request req, string address)
		{
			int id = req.oid;
			lock (onlineIDs)
			{
				if (id <= 0 && !onlineIDs.TryGetValue(req.uid ?? "", out id))
					id = lastOnlineID + 1;
				lastOnlineID = Math.Max(lastOnlineID, id);
				onlineIDs[req.uid ?? ""] = id;
			}
			string country;
			lock (countryByAddress)
				countryByAddress.TryGetValue(address, out country);

			StringBuilder sb = new StringBuilder();
			sb.Append("{onlineID}" + id + "\n");
			sb.Append("{time}" + DateTime.Now.Add(clockOffset).ToString("yyyy-MM-dd HH:mm:ss") + "\n");
			if (!string.IsNullOrEmpty(country))
				sb.Append("{country}" + country + "\n");
			sb.Append("{wifi}" + (wifiAllowed ? 1 : 0) + "\n");
			sb.Append("{iap}" + (inAppAllowed ? 1 : 0) + "\n");
			return sb.ToString();
		}
	}
}
