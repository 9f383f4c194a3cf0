using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using Snippets;

namespace TordeNo.Networking
{
	//! Sends the game's messages to its server, in order, from a thread of its own; retries while the server can't be reached.
	public static class NetThread
	{
		const string DefaultServer = "http://127.0.0.1:8642/";
		const int MaxQueuedMessages = 500;
		const int FirstRetryMilis = 500, MaxRetryMilis = 5000;

		class Message
		{
			public string id, page, tag;
			public NetFlags flags;
			public byte[] data;
		}

		class Answer
		{
			public string tag;
			public KMLTree tree;
		}

		static readonly LinkedList<Message> queue = new LinkedList<Message>();
		static readonly Queue<Answer> answers = new Queue<Answer>();
		static readonly HttpClient http = new HttpClient() { Timeout = TimeSpan.FromSeconds(15) };
		static Thread thread;
		static CancellationTokenSource cancel;
		static string _serverAddress;

		//! The server's base address: the TORDENO_SERVER setting, or the local stand-in's.
		public static string serverAddress
		{
			get
			{
				if (_serverAddress == null)
				{
					string s = Environment.GetEnvironmentVariable("TORDENO_SERVER");
					s = string.IsNullOrWhiteSpace(s) ? DefaultServer : s.Trim();
					_serverAddress = s.EndsWith("/") ? s : s + "/";
				}
				return _serverAddress;
			}
			set { _serverAddress = value; }
		}

		public static void initialize()
		{
			restartIfNotRunning();
		}

		public static void restartIfNotRunning()
		{
			lock (queue)
			{
				if (thread != null && thread.IsAlive)
					return;
				cancel = new CancellationTokenSource();
				thread = new Thread(run) { IsBackground = true, Name = "NetThread" };
				thread.Start(cancel.Token);
			}
		}

		//! Ends the thread and forgets the pending messages and answers, as the end of the program does.
		public static void stop()
		{
			Thread t;
			lock (queue)
			{
				t = thread;
				thread = null;
				if (cancel != null)
					cancel.Cancel();
				Monitor.PulseAll(queue);
			}
			if (t != null)
				t.Join(2000);
			lock (queue)
				queue.Clear();
			lock (answers)
				answers.Clear();
		}

		public static void addMessageToRequestQueue(string page, string tag, KMLWriter kml, NetFlags flags)
		{
			enqueue(new Message { id = Guid.NewGuid().ToString("N"), page = page, tag = tag, flags = flags, data = kml.getMemoryStream().ToArray() });
		}

		static void enqueue(Message msg)
		{
			lock (queue)
			{
				if ((msg.flags & NetFlags.IsImportant) == 0 && queue.Count >= MaxQueuedMessages)
					return;
				queue.AddLast(msg);
				Monitor.PulseAll(queue);
			}
		}

		//! Writes the important messages not yet delivered, for loadImportantMessages on the next run.
		public static void saveImportantMessages(KMLWriter kml)
		{
			lock (queue)
				foreach (Message msg in queue)
				{
					if ((msg.flags & NetFlags.IsImportant) == 0)
						continue;
					kml.incTabLevel("msg");
					kml.writeProperty("id", msg.id);
					kml.writeProperty("page", msg.page);
					kml.writeProperty("tag", msg.tag);
					kml.writeProperty("flags", (int)msg.flags);
					kml.writeBinaryProperty("data", msg.data);
					kml.decTabLevel();
				}
		}

		public static void loadImportantMessages(KMLTree tree)
		{
			foreach (KMLTree node in tree.findAll("msg"))
			{
				Message msg = new Message { id = node.getString("id", ""), page = node.getString("page", ""), tag = node.getString("tag", ""),
					flags = (NetFlags)node.getInt("flags", (int)NetFlags.IsImportant), data = node.getBytes("data") };
				if (msg.page == "" || msg.data == null)
					continue;
				bool queued = false;
				lock (queue)
					foreach (Message m in queue)
						queued |= m.id == msg.id;
				if (!queued)
					enqueue(msg);
			}
		}

		//! The next answer of the server, for the game's thread; false when there is none.
		internal static bool getAnswer(out string tag, out KMLTree tree)
		{
			lock (answers)
			{
				tag = null;
				tree = null;
				if (answers.Count == 0)
					return false;
				Answer a = answers.Dequeue();
				tag = a.tag;
				tree = a.tree;
				return true;
			}
		}

		static void run(object token)
		{
			CancellationToken cancelToken = (CancellationToken)token;
			int retryMilis = FirstRetryMilis;
			while (true)
			{
				Message msg;
				lock (queue)
				{
					while (queue.Count == 0 && !cancelToken.IsCancellationRequested)
						Monitor.Wait(queue);
					if (cancelToken.IsCancellationRequested)
						return;
					msg = queue.First.Value;
				}

				if (send(msg, cancelToken))
				{
					lock (queue)
						queue.Remove(msg);
					retryMilis = FirstRetryMilis;
				}
				else
				{
					// new messages don't shorten the wait: only stop() does
					cancelToken.WaitHandle.WaitOne(retryMilis);
					retryMilis = Math.Min(retryMilis * 2, MaxRetryMilis);
				}
			}
		}

		//! Posts the message; false when the server could not be reached (it is tried again), true once it has answered.
		static bool send(Message msg, CancellationToken cancelToken)
		{
			string url = string.Format("{0}{1}?tag={2}&uid={3}&oid={4}", serverAddress, msg.page, Uri.EscapeDataString(msg.tag),
				Uri.EscapeDataString(g.cfg.anonymousUserId ?? ""), g.cfg.onlineID);
			try
			{
				using (HttpResponseMessage response = http.PostAsync(url, new ByteArrayContent(msg.data), cancelToken).GetAwaiter().GetResult())
				{
					if ((int)response.StatusCode >= 500)
						return false;
					if (response.IsSuccessStatusCode)
					{
						KMLTree tree = KMLTree.createKMLTree(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
						if (tree != null && tree.children.Count > 0)
							lock (answers)
								answers.Enqueue(new Answer { tag = msg.tag, tree = tree });
					}
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
