/*
 * Base for a UDP room that sends to a broadcast or multicast address; subclasses supply joinRoom,
 * closeRoom and writeMessageToRoom and pass each incoming datagram to OnMessageReceived. Received
 * payloads are queued for polling through readMessageFromRoom. Reliable sends get a 12-byte
 * header, sit in a 16-slot output pool and are resent from update until a receipt with the same id
 * arrives or the retry limit passes. Receivers answer with a receipt and drop repeated ids.
 * Unreliable sends also pass through the pool but are never marked for resending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

namespace Snippets
{
	public abstract class MulticastRoom
	{


		protected IPAddress multisourceAddress;
		protected int port;

		/// <summary>
		/// Largest payload that fits a pool slot: the 12-byte reliable header plus 1012 bytes fills
		/// the 1024-byte msg buffer.
		/// </summary>
		public const int MaxPacketLength = 1012;

		List<byte[]> receivedMessages;
		
		// for handling reliable UDP
		const int MaxConfirmedMessagesInList = 16;
		/// <summary>
		/// Ids of reliable messages already delivered, oldest first, capped at
		/// MaxConfirmedMessagesInList so a resend that arrives after a lost receipt is not
		/// delivered twice.
		/// </summary>
		List<int> confirmedMessageList;
		const int RequireConfirmationMagicNumber = 0x335BE246;
		const int ReceiptOfConfirmationMagicNumber = 0x335BE247;
		const int FramesToResend = 8;
		const int MaxFramesToRetry = 1200;
		
		const int OutputPoolSize = MaxConfirmedMessagesInList;
		protected MulticastOutputPoolMessage[] outputPool;
		int playerID;
		
		protected class MulticastOutputPoolMessage
		{
			public int msgid;
			public byte[] msg = new byte[1024];
			public int msgLength;
			public bool requiresConfirmation;
			public int retryFrameCount;
		}

		public abstract void closeRoom ();

		protected abstract void writeMessageToRoom (byte[] buffer, int bufferLength);

		public abstract void joinRoom ();
		
		MyBinaryWriter workBW = new MyBinaryWriter(MaxPacketLength);
		
		protected int currentOutputPool = -1;
		
		public MulticastRoom (int _port, int playerID, IPAddress addr = null)
		{
			if (addr == null)
				addr = IPAddress.Parse (Environment.GetEnvironmentVariable ("TORDENO_WIFI_ADDRESS") ?? "127.255.255.255");
			multisourceAddress = addr;
			port = _port;
			this.playerID = playerID;
			receivedMessages = new List<byte[]> ();
			
			List<MulticastOutputPoolMessage> ptmp = new List<MulticastOutputPoolMessage>();
			for (int i=0; i<OutputPoolSize; i++)
				ptmp.Add(new MulticastOutputPoolMessage());
			outputPool = ptmp.ToArray();
			confirmedMessageList = new List<int>();
		}
		
		// sends a message to all players.
		public void sendUnreliableMessage(string msg)
		{
			byte[] barr = cpp.stringToBytes(msg);
			sendUnreliableMessage(barr, barr.Length);
		}

		public void sendUnreliableMessage(MemoryStream ms){
			byte[] data = ms.ToArray();
			sendUnreliableMessage(data, data.Length);
		}
		
		public void sendUnreliableMessage(KMLWriter kml)
		{
			MemoryStream ms = kml.getStream() as MemoryStream;
			if (ms == null)
				return;
			byte[] data = ms.ToArray();
			sendUnreliableMessage(data, data.Length);
		}
		
		public void sendUnreliableMessage(MyBinaryWriter mbw)
		{
			byte[] data;
			int dataLength;
			mbw.getInfo(out data, out dataLength);
			sendUnreliableMessage(data, dataLength);
		}
		
		public void sendUnreliableMessage(byte[] data, int dataLength)
		{
			int msgoffset = 0;
			pointToNextEmptyPool();
			MulticastOutputPoolMessage op = outputPool[currentOutputPool];
			Buffer.BlockCopy(data, 0, op.msg, msgoffset, dataLength);
			op.msgLength = dataLength + msgoffset;
			writeMessageToRoom (op.msg, op.msgLength);
		}
		
		public void sendReliableMessage(string msg, int target)
		{
			byte[] barr = cpp.stringToBytes(msg);
			sendReliableMessage(barr, barr.Length, target);
		}

		public void sendReliableMessage(MemoryStream ms, int target){
			byte[] data = ms.ToArray();
			sendReliableMessage(data, data.Length, target);
		}
		
		public void sendReliableMessage(KMLWriter kml, int target)
		{
			MemoryStream ms = kml.getStream() as MemoryStream;
			if (ms == null)
				return;
			byte[] data = ms.ToArray();
			sendReliableMessage(data, data.Length, target);
		}
		
		public void sendReliableMessage(MyBinaryWriter mbw, int target)
		{
			byte[] data;
			int dataLength;
			mbw.getInfo(out data, out dataLength);
			sendReliableMessage(data, dataLength, target);
		}
		
		/// <summary>
		/// Frames the payload as magic number, target player id and a random message id, each a
		/// 4-byte little-endian int, then the data. The slot stays marked until a matching receipt
		/// or the retry limit, and update keeps writing it out meanwhile.
		/// </summary>
		public void sendReliableMessage(byte[] data, int dataLength, int target)
		{
			int msgoffset = 0;
			pointToNextEmptyPool();
			MulticastOutputPoolMessage op = outputPool[currentOutputPool];
			op.msgid = cpp.rand();
			_writeInt (op.msg, 0, RequireConfirmationMagicNumber);
			_writeInt (op.msg, 4, target);
			_writeInt (op.msg, 8, op.msgid);
			op.requiresConfirmation = true;
			op.retryFrameCount = 0;
			msgoffset = 12;
			Buffer.BlockCopy(data, 0, op.msg, msgoffset, dataLength);
			op.msgLength = dataLength + msgoffset;
			writeMessageToRoom (op.msg, op.msgLength);
		}
		
		/// <summary>
		/// The receipt is padded with a zero int to 12 bytes so it passes the length check in
		/// OnMessageReceived, which reads the id at offset 4.
		/// </summary>
		void sendConfirmation(int msgId)
		{
			workBW.clear();
			workBW.write(ReceiptOfConfirmationMagicNumber);
			workBW.write(msgId);
			workBW.write(0);
			sendUnreliableMessage(workBW);
		}
		
		/// <summary>
		/// Advances the cursor over at most outputPool.Length - 1 slots, stopping at the first one
		/// not awaiting confirmation. If every slot visited is pending, the last one visited is
		/// taken anyway and its pending resend is dropped. The chosen slot is cleared, so an
		/// unreliable send never gets resent.
		/// </summary>
		void pointToNextEmptyPool()
		{
			for (int i=0; i<outputPool.Length - 1; i++)
			{
				currentOutputPool++;
				if (currentOutputPool >= outputPool.Length)
					currentOutputPool = 0;
				if (!outputPool[currentOutputPool].requiresConfirmation)
					break;
			}
			outputPool[currentOutputPool].requiresConfirmation = false;
		}
		
		void _writeInt(byte[] buffer, int addr, int value)
		{
			buffer[addr + 0] = (byte)(value & 0xff);
			buffer[addr + 1] = (byte)((value>>8) & 0xff);
			buffer[addr + 2] = (byte)((value>>16) & 0xff);
			buffer[addr + 3] = (byte)((value>>24) & 0xff);
		}

		int _readInt(byte[] buffer, int addr)
		{
			return (ushort)buffer[addr + 0] | buffer[addr + 1] << 8 | buffer[addr + 2] << 16 | buffer[addr + 3] << 24;
		}

		// message reçu!
		protected void OnMessageReceived (byte[] data)
		{
			if (data.Length >= 12)
			{
				int msgid, msgTarget;
				int magic = _readInt(data, 0);
				if (magic == RequireConfirmationMagicNumber)
				{
					msgTarget = _readInt(data, 4);
					msgid = _readInt(data, 8);
					if (playerID != msgTarget)
					{
						// this wasn't intended for me!
						return;
					}
					sendConfirmation(msgid);
					// ignore if it has already been confirmed once.
					if (confirmedMessageList.Contains(msgid))
						return;
					// handle message
					confirmedMessageList.Add(msgid);
					if (confirmedMessageList.Count > MaxConfirmedMessagesInList)
						confirmedMessageList.RemoveAt(0);
					byte[] tmp2 = data;
					data = new byte[tmp2.Length - 12];
					Buffer.BlockCopy(tmp2, 12, data, 0, data.Length);
				} else if (magic == ReceiptOfConfirmationMagicNumber)
				{
					msgid = _readInt(data, 4);
					for (int i=0; i<outputPool.Length; i++)
					{
						if (outputPool[i].msgid == msgid)
							outputPool[i].requiresConfirmation = false;
					}
					return;
				}
			}
			
			lock (receivedMessages)
			{
				receivedMessages.Add(data);
				if (receivedMessages.Count > 32)
					receivedMessages.RemoveAt(0);
			}
		}

		/// <summary>
		/// Pops the oldest queued message, or returns null when none is waiting.
		/// </summary>
		public byte[] readMessageFromRoom ()
		{
			lock (receivedMessages)
			{
				if (receivedMessages.Count > 0) {
					try
					{
						byte[] ret = receivedMessages[0];
						receivedMessages.RemoveAt(0);
						return ret;
					} catch {} // Just in case if some weird race condition results in index out of bounds exc
				}
			}
			return null;
		}
		
		/// <summary>
		/// Called each frame: every slot still awaiting a receipt counts one more frame and is
		/// written again on frames picked by the FramesToResend mask; after more than
		/// MaxFramesToRetry (1200) frames the slot is released without confirmation.
		/// </summary>
		public virtual void update(float deltaTime)
		{
			int pendingMessageCount = 0;
			
			for (int i=0; i<outputPool.Length; i++)
			{
				MulticastOutputPoolMessage op = outputPool[i];
				if (op.requiresConfirmation)
				{
					pendingMessageCount++;
					op.retryFrameCount++;
					if ((op.retryFrameCount & (FramesToResend-1)) != 0)
					{
						writeMessageToRoom(op.msg, op.msgLength);
					}
					if (op.retryFrameCount > MaxFramesToRetry)
					{
						op.requiresConfirmation = false;
					}
				}
			}
		}
	}
}
