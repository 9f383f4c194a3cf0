using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Microsoft.Xna.Framework;
using Snippets;
using TordeNo.Menu;
using Xunit;

namespace TordeNo.Tests
{
	public class MultiplayerTests : IDisposable
	{
		//! Leaves no room open and no online game flagged for the tests that follow.
		public void Dispose()
		{
			// g is static and shared by every test, so the room is closed and the online flag
			// cleared here.
			g.multiplayer?.close();
			g.multiplayer = null;
			g.partida.onlineGame = false;
		}

		//! A wifi room on loopback that loses the next `drop` packets it sends.
		class LossyRoom : MultiplayerRoom_Generic
		{
			public int drop;
			public LossyRoom(int port, int id) : base(port, id) {}
			protected override void writeMessageToRoom(byte[] buffer, int length)
			{
				if(drop > 0)
					drop--;
				else
					base.writeMessageToRoom(buffer, length);
			}
		}

		//! Rooms joined in memory: each packet sent reaches every room, the sender too, as a broadcast does.
		class LinkRoom : MulticastRoom
		{
			public List<LinkRoom> net;
			public int drop, sent;
			public LinkRoom(List<LinkRoom> net, int id) : base(0, id, IPAddress.Loopback) { this.net = net; net.Add(this); }
			public override void joinRoom() {}
			public override void closeRoom() {}
			protected override void writeMessageToRoom(byte[] buffer, int length)
			{
				sent++;
				if(drop > 0) { drop--; return; }
				foreach(LinkRoom r in net)
					r.OnMessageReceived(buffer[..length]);
			}
			public List<byte[]> readAll()
			{
				List<byte[]> l = new List<byte[]>();
				for(byte[] m; (m = readMessageFromRoom()) != null;)
					l.Add(m);
				return l;
			}
		}

		static KMLWriter kml(params object[] kv)
		{
			KMLWriter w = new KMLWriter();
			for(int i = 0; i < kv.Length; i += 2)
				w.writeProperty((string)kv[i], kv[i + 1].ToString());
			return w;
		}

		[Fact]
		public void WifiRoomsOnLoopbackSeeEachOtherAndPlayATimedGame()
		{
			// The game loop runs here as in the program, without xunit's context: the rooms' sends and receive loops
			// are async void methods, which xunit's context would track and wait for until the rooms close.
			SynchronizationContext.SetSynchronizationContext(null);
			// The other device is a second Multiplayer room on the code's port, driven by this test.
			Multiplayer peer = null;
			LossyRoom peerRoom = null;
			int peerId = 0, lastKA = -1000, phase = 0;
			bool peerSawMe = false;
			float damageToPeer = 0, myHpBefore = 0, myHpAfterHit = 0;
			Vector2 peerPos = default;
			ProgramRun.run(() => phase == 4 && g.menuManager.getCurrentMenu() is MenuWifiEndGame, 90, () =>
			{
				if(phase == 0 && g.status == FSMStatus.FSM_MENU && g.cfg.onlineID > 0)
				{
					g.menuManager.addMenu(new MenuWifi());
					peerId = g.cfg.onlineID + 1;
					// The peer takes the next id, so the two players differ, and uses the same
					// port, so on loopback each room hears the other's packets.
					peer = new Multiplayer { room = peerRoom = new LossyRoom(Multiplayer.RoomPort, peerId) };
					peerRoom.joinRoom();
					phase = 1;
				}
				if(peer == null)
					return;
				// The peer's room is updated with the game's frame time so that its resends of
				// reliable messages happen.
				peer.room.update(g.tordeNoTime.secondsThisFrame);
				for(byte[] m; (m = peer.getRoomMessage()) != null;)
				{
					if(m[0] == '{')
						peerSawMe |= KMLTree.createKMLTree(m).getInt("uid", -2) == g.cfg.onlineID;
					else if(BitConverter.ToInt32(m, 0) == 2 && BitConverter.ToInt32(m, 8) == peerId)
						damageToPeer = BitConverter.ToSingle(m, 12);
				}
				// Keep-alives go out every 250 ms of game time until the start.
				if(phase == 1 && g.tordeNoTime.totalMilis > lastKA + 250)
				{
					lastKA = g.tordeNoTime.totalMilis;
					peer.sendUnreliableMessage(kml("a", "KA", "v", 0, "uid", peerId, "nm", "Peer"));
					// The start is pressed only after both sides have listed each other, with the
					// peer under its name.
					if(peerSawMe && g.multiplayer.getPlayerById(peerId)?.name == "Peer" && g.multiplayer.getActivePlayerCount() == 2)
					{
						peerRoom.drop = 1;    // the peer's confirmation of the start is lost: it is sent again
						MenuGenerator.setForcedNextOptionIfAvailable("startBtn");
						phase = 2;
					}
				}
				if(phase == 2 && g.status == FSMStatus.FSM_PLAYING && g.online.totalGameTime > 8)
					g.online.totalGameTime = 8;    // a short game
				if(phase >= 2 && g.status == FSMStatus.FSM_PLAYING && g.partida.ingameMenu == IngameMenuType.None)
				{
					// The peer's status each frame: standing in front of me, with 80 hp.
					MyBinaryWriter bw = new MyBinaryWriter(1012);
					peerPos = g.player.position + g.player.direction;
					bw.write(0); bw.write(0); bw.write(peerId); bw.write(1); bw.write(peerPos); bw.write(-g.player.direction);
					bw.write(80f); bw.write(false); bw.write(0f); bw.write(0f); bw.write(0);
					peer.sendUnreliableMessage(bw);
					// Damage is sent only after the first second and once the spawn
					// invulnerability is over, or the hit would not lower my hp.
					if(phase == 2 && g.multiplayer.gameTime > 1 && g.partida.invulnerableTime <= 0)    // after the spawn protection
					{
						myHpBefore = g.player.hp;
						bw.clear(); bw.write(2); bw.write(peerId); bw.write(g.cfg.onlineID); bw.write(20f);
						peer.sendUnreliableMessage(bw);
						g.multiplayer.getPlayerById(peerId).receiveDamage(peerPos, g.player, 30);
						// The first kill confirmation is lost. The resend must still count the
						// kill only once, as asserted below.
						peerRoom.drop = 1;
						peer.confirmKill(g.cfg.onlineID);
						phase = 3;
					}
					if(phase == 3 && g.player.hp < myHpBefore)
						myHpAfterHit = g.player.hp;
				}
				if(phase == 3 && g.partida.ingameMenu == IngameMenuType.OnlineEndGame)
					phase = 4;
			});
			peer?.close();

			Assert.True(peerSawMe);
			Assert.Equal(4, phase);
			Assert.True(g.menuManager.getCurrentMenu() is MenuWifiEndGame);
			Assert.True(g.partida.onlineGame);
			Assert.True(Level.mapShips(g.partida.nCity, g.partida.nLevel));
			MPPlayer other = g.multiplayer.getPlayerById(peerId);
			// My local hit on the peer does not set its hp; the value comes from the status the
			// peer sends each frame.
			Assert.Equal(80f, other.hp);
			Assert.Equal(15f, damageToPeer);
			Assert.True(myHpAfterHit > 0 && myHpAfterHit < myHpBefore);
			Assert.Equal(1, g.multiplayer.getPlayerById(g.cfg.onlineID).nKills);
		}

		[Fact]
		public void GooglePlayQuickGameFindsNoPeerWaitsAndBacksOutToTheOnlineMenu()
		{
			int phase = 0;
			bool noRoom = false;
			ProgramRun.run(() => phase == 3, 60, () =>
			{
				object m = g.menuManager.getCurrentMenu();
				if(phase == 0 && g.status == FSMStatus.FSM_MENU)
				{
					g.menuManager.addMenu(new MenuOnlineGooglePlay());    // as MenuMain's "onligp"
					phase = 1;
				}
				else if(phase == 1 && m is MenuOnlineGooglePlay)
					MenuGenerator.setForcedNextOptionIfAvailable("quickGame");
				else if(phase == 1 && m is MenuOnlineRoom)
				{
					// A quick game with no peer reaches the room menu without a room.
					noRoom = g.online.server.getRoom() == null;
					g.backPressed = true;
					phase = 2;
				}
				else if(phase == 2 && m is MenuOnlineGooglePlay)
					phase = 3;
			});
			Assert.Equal(3, phase);
			Assert.True(noRoom);
		}

		[Fact]
		public void ReliableMessageIsResentUntilConfirmedAndDeliveredOnlyToItsTargetOnce()
		{
			List<LinkRoom> net = new List<LinkRoom>();
			LinkRoom a = new LinkRoom(net, 1), b = new LinkRoom(net, 2), c = new LinkRoom(net, 3);
			// a's first send is lost on its way out, and b's first confirmation is lost as well.
			a.drop = 1;
			b.drop = 1;
			a.sendReliableMessage("hello", 2);
			Assert.Empty(b.readAll());
			// update(0) resends even with no time passed.
			a.update(0);    // resent; b's confirmation is lost
			a.update(0);    // resent again; b confirms
			int sent = a.sent;
			for(int i = 0; i < 20; i++)
				a.update(0);
			// The three sends are the lost original and two resends. After b's confirmation
			// arrives, no further updates send anything.
			Assert.Equal(3, sent);
			Assert.Equal(sent, a.sent);
			List<byte[]> got = b.readAll();
			// b gets the message once although it arrived twice, c gets nothing because it is not
			// the target, and a does not receive its own packets.
			Assert.Single(got);
			Assert.Equal("hello", cpp.bytesToString(got[0]));
			Assert.Empty(c.readAll());
			Assert.Empty(a.readAll());

			// Nobody confirms a message to an absent player: it is resent for a while, then given up.
			a.sendReliableMessage("anyone?", 9);
			for(int i = 0; i < 1300; i++)
				a.update(0);
			sent = a.sent;
			a.update(0);
			Assert.Equal(sent, a.sent);
			// To an absent player the message is sent more than 1000 times, then dropped.
			Assert.True(sent > 1000);
		}

		[Fact]
		public void BinaryMessagesDecodeAsWrittenAndStopAtTheirEnds()
		{
			// Capacity 36 = -7 (4) + 2.5f (4) + bool (4) + Vector2 (8) + Vector3 (12) + 99 (4).
			MyBinaryWriter bw = new MyBinaryWriter(36);
			bw.write(-7); bw.write(2.5f); bw.write(true); bw.write(new Vector2(3, -4)); bw.write(new Vector3(1, 2, 3));
			bw.write(99);    // fills the last 4 bytes
			bw.write(new Vector2(5, 5));    // past the end: dropped
			bw.write(5);
			bw.getInfo(out byte[] data, out int length);
			Assert.Equal(36, length);
			MyBinaryReader br = new MyBinaryReader();
			br.setData(data, length);
			Assert.Equal(-7, br.readInt());
			Assert.Equal(2.5f, br.readFloat());
			Assert.True(br.readBool());
			Assert.Equal(new Vector2(3, -4), br.readVector2());
			Assert.Equal(new Vector3(1, 2, 3), br.readVector3());
			Assert.Equal(99, br.readInt());
			// Reading past the written length gives -1.
			Assert.Equal(-1, br.readInt());
		}
	}
}
