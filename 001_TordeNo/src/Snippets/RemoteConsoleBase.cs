/*
 * Keeps a socket to a remote console and exchanges text messages, each framed as a 4-byte
 * little-endian length followed by the bytes from cpp.stringToBytes. Once connectCallback gets a
 * connected socket it sends a greeting, then reads messages in an endless loop on that callback
 * thread and passes each to OnRemoteConsoleMessageReceived; any failure closes the socket and
 * calls OnDisconnect.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Snippets
{
	/*
	Base connector for RemoteConsole, for creating own editors in
	Windows, Mac, Linux, or other OS's.
	*/
	public abstract class RemoteConsoleBase
	{
		Socket mainSocket;
		
		protected RemoteConsoleBase()
		{
		}

		/* overrides: */

		public abstract void	OnRemoteConsoleMessageReceived(string str);
		
		protected void	baseInitialize(System.Net.IPAddress ip, int port)
		{
		}
		
		private void connectCallback(object sender, SocketAsyncEventArgs args)
		{
			Socket s = null;

			if (args.SocketError != SocketError.Success)
			{
				return;
			}

			try
			{
				s = (Socket)args.UserToken;
				mainSocket = s;
				send("Hello");
				while (true)
					OnRemoteConsoleMessageReceived(readData());
			} catch (Exception)
			{
				if (s != null)
					s.Close();
				OnDisconnect();
			}
		}
		
		ManualResetEvent readDone = new ManualResetEvent(false);
		
		public virtual void OnDisconnect()
		{}
		
		protected void send(string str)
		{
			byte[] fdata;
			byte[] data;
			
			data = cpp.stringToBytes(str);
			// A 5-byte message becomes 9 bytes: 05 00 00 00 and then the data.
			fdata = new byte[4 + data.Length];
			fdata[0] = (byte)data.Length;
			fdata[1] = (byte)(data.Length>>8);
			fdata[2] = (byte)(data.Length>>16);
			fdata[3] = (byte)(data.Length>>24);
			Buffer.BlockCopy(data, 0, fdata, 4, data.Length);
			
			SocketAsyncEventArgs dataGram = new SocketAsyncEventArgs();
			dataGram.SetBuffer(fdata, 0, fdata.Length);
			mainSocket.SendAsync (dataGram);
		}

		private void OnReadCallback(object sender, SocketAsyncEventArgs args)
		{
			readDone.Set();
		}

		string readData()
		{
			byte[] buf = new byte[4];
			receive(buf);
			
			int len = BitConverter.ToInt32(buf, 0);
			
			buf = new byte[len];
			receive(buf);
			
			return cpp.bytesToString(buf);
		}
		
		//! Fills buf from the socket, however many segments it arrives in.
		void receive(byte[] buf)
		{
			int offset = 0;
			while (offset < buf.Length)
			{
				SocketAsyncEventArgs dataGram = new SocketAsyncEventArgs();
				dataGram.SetBuffer(buf, offset, buf.Length - offset);
				dataGram.Completed += OnReadCallback;
				
				readDone.Reset();
				// A false return means the receive finished synchronously and raises no Completed
				// event, so there is nothing to wait for. A zero-byte receive means the peer
				// closed, and the exception ends the read loop in connectCallback.
				if (mainSocket.ReceiveAsync(dataGram))
					readDone.WaitOne();
				if (dataGram.SocketError != SocketError.Success || dataGram.BytesTransferred == 0)
					throw new SocketException((int)dataGram.SocketError);
				offset += dataGram.BytesTransferred;
			}
		}
	}
}
