using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Snippets
{
	public class MultiplayerRoom_Generic : MulticastRoom
	{
		UdpClient _clientWriter = null;
		UdpClient _clientReader = null;
		IPEndPoint  localEndPoint;
		IPEndPoint  remoteEndPoint;
		bool joined;
		bool disconnected;
		float disconnectionTime;
		bool forceCloseRoom;

		public MultiplayerRoom_Generic (int _port, int playerID, IPAddress addr = null) : base(_port, playerID, addr)
		{
			joined = false;
			disconnected = false;
		}

		public override void joinRoom ()
		{
			try {

				disconnectionTime = 0;

				IPAddress ipAddr = multisourceAddress;
	
				remoteEndPoint = new IPEndPoint (ipAddr, port);
				localEndPoint = new IPEndPoint (IPAddress.Any, port);

				if (_clientWriter != null) _clientWriter.Close ();
				if (_clientReader != null) _clientReader.Close ();

				_clientWriter = new UdpClient ();
				_clientWriter.EnableBroadcast = true;
				bool multicast = (ipAddr.GetAddressBytes()[0] & 0xF0) == 224;

				if (multicast) _clientWriter.JoinMulticastGroup(ipAddr);

				_clientReader = new UdpClient ();


				_clientReader.ExclusiveAddressUse = false;
				_clientReader.Client.SetSocketOption (SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

				_clientReader.Client.Bind (localEndPoint);
				if (multicast) _clientReader.JoinMulticastGroup (ipAddr);

				// Prêt à recevoir des messages
				disconnected = false;
				joined = true;

				ThreadTools.runInThreadPool(()=>{receiveLoop();});

			} catch (Exception e) {
#if DEBUG
				Console.WriteLine ("joinRoom " + e);
#endif
			}
		}
		
		public override void closeRoom()
		{
			forceCloseRoom = true;
			try
			{
				_clientReader.Close();
				_clientWriter.Close();
			} catch {}
		}
		
		public override void update(float deltaTime)
		{
			base.update(deltaTime);
			if (forceCloseRoom == true)
				return;
			if (joined && disconnected)
			{
				disconnectionTime += deltaTime;
				if (disconnectionTime > 2)
				{
					this.joinRoom();
				}
			}
		}

		async void receiveLoop()
		{
			UdpClient reader = _clientReader;
			try {

				while (true) {

					if (forceCloseRoom == true)
						break;

					UdpReceiveResult result = await reader.ReceiveAsync ();
					OnMessageReceived (result.Buffer);
				}
			} catch {
				if (reader == _clientReader)
					disconnected = true;
			}
		}

		protected override async void writeMessageToRoom (byte[] buffer, int bufferLength)
		{
			if (!joined) {
				return;
			}

			try {

				// Send data to remote host
				_clientWriter.Send (buffer, bufferLength, remoteEndPoint);
				await cpp.unusedAwait();

			} catch {
				disconnected = true;
			}
		}
	}
}
