/*
 * Checks the game's networking against a local game server: the start-up hello, queueing while the
 * server is down, retries, the player log's blocks, and storing queued messages. The constructor
 * restarts the server, points NetThread at it and restarts NetThread. Dispose puts back the
 * server's static failure and clock settings, then stops it. Tests see delivery only through
 * GameServer.received, which they poll with waitFor. Several tests rely on messages leaving in the
 * order they were queued.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Snippets;
using Stubs;
using TordeNo.Networking;
using Xunit;

namespace TordeNo.Tests
{
	//! The game's server jobs against the stand-in on loopback; each test has a server of its own.
	public class NetworkTests : IDisposable
	{
		/// <summary>
		/// Port the server got at construction, so that tests which stop the server can start it
		/// again at the address NetThread already holds.
		/// </summary>
		readonly int port;

		public NetworkTests()
		{
			GameServer.stop();
			NetThread.serverAddress = GameServer.start();
			port = new Uri(NetThread.serverAddress).Port;
			GameServer.clearReceived();
			NetThread.stop();	// a fresh start: nothing left from other tests
			NetThread.initialize();
		}

		public void Dispose()
		{
			// These server settings are static and outlive the test, so they are reset here; 0
			// means no forced failure, as the retry test shows when delivery resumes after setting
			// it.
			GameServer.failWith = 0;
			GameServer.clockOffset = TimeSpan.Zero;
			GameServer.stop();
			NetThread.serverAddress = null;
		}

		/// <summary>
		/// All requests the server has received for one page, in the order received() lists them.
		/// </summary>
		static GameServer.Request[] sent(string page) => GameServer.received().Where(r => r.page == page).ToArray();

		/// <summary>
		/// Polls every 50 ms, up to 200 times (about 10 s), then asks once more, so a condition
		/// that turned true during the last sleep still counts.
		/// </summary>
		static bool waitFor(Func<bool> done)
		{
			for(int i = 0; i < 200 && !done(); i++)
				Thread.Sleep(50);
			return done();
		}

		//! Starts the first level from the menu, as MenuLevel does.
		static void playFirstLevel()
		{
			// Does nothing outside the menu, so the test can call it every frame and the level
			// starts only once.
			if(g.status != FSMStatus.FSM_MENU)
				return;
			g.partida.nCity = 0;
			g.partida.nLevel = 0;
			g.game.loadLevel();
			g.mainFSM.initPlay();
		}

		[Fact]
		public void HelloIsAnsweredAndApplied()
		{
			ProgramRun.clearStorage();
			g.cfg = new GameConfig();
			GameServer.countryByAddress["127.0.0.1"] = "PT";
			GameServer.clockOffset = TimeSpan.FromHours(1);
			try
			{
				// Runs until the hello reply has applied the country the server reports for the
				// loopback address.
				Assert.True(ProgramRun.run(() => g.cfg.country == "PT"));
			}
			finally
			{
				GameServer.countryByAddress.Remove("127.0.0.1");
			}
			Assert.Equal(g.cfg.anonymousUserId, sent("hello.php")[0].uid);
			Assert.True(g.cfg.onlineID > 0);
			// The server's clock runs an hour ahead, so the game's server time must end up more
			// than 50 minutes past local time; the 10 minute margin covers the exchange.
			Assert.True(ServerTime.getServerTime() > DateTime.Now.AddMinutes(50));
		}

		[Fact]
		public void RunWithServerDownPlaysOnAndDeliversOnTheNextRun()
		{
			ProgramRun.clearStorage();
			g.cfg = new GameConfig();
			// Every frame stops the server again before starting the level, so nothing queued in
			// this run can be delivered.
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_PLAYING, 60, () => { GameServer.stop(); playFirstLevel(); }));
			Assert.Empty(sent("progress.php"));

			// Stopping NetThread drops its in-memory queue, so anything delivered on the next run
			// must come from what the program stored.
			NetThread.stop();	// the program's end: what was in memory is gone
			GameServer.start(port);
			Assert.True(ProgramRun.run(() => sent("progress.php").Length == 1 && sent("bd.php").Any(r => r.bodyText.Contains("{a}deact"))));
		}

		[Fact]
		public void MessageQueuedWhileServerIsDownIsDeliveredWhenItComesUp()
		{
			GameServer.stop();
			NetSend.setOnlinePlayerName("ana");
			// Leaves NetThread a second to fail against the stopped server before the server
			// returns on the same port.
			Thread.Sleep(1000);
			GameServer.start(port);
			Assert.True(waitFor(() => sent("player.php").Any(r => r.bodyText.Contains("{n}ana"))));
		}

		//! Waits until a message queued after the others has arrived (they are sent in order).
		static void waitForAllSent()
		{
			// Queued after everything else; because sending keeps order, its arrival means every
			// earlier message has been sent.
			NetSend.debugLog(0, "last");
			Assert.True(waitFor(() => GameServer.received().Any(r => r.bodyText.Contains("{msg}last"))));
		}

		//! Runs the program to its menu, so that g.playerLog is the one its initialisation creates;
		//! what the run sent is delivered and forgotten.
		static void runToMenu()
		{
			ProgramRun.clearStorage();
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU));
			g.playerLog.flush();
			waitForAllSent();
			GameServer.clearReceived();
		}

		[Fact]
		public void TrackerEventIsRecordedAndGoesToThePlayerLog()
		{
			runToMenu();
			TrackerManager.trackEvent("rate", "yes", "");
			g.playerLog.flush();
			Assert.Contains(ShopTests.tracker.events, e => e[0] == "rate" && e[1] == "yes");
			// Fields in the body are marked by names in braces: here a, then b on the next,
			// tab-indented line.
			Assert.True(waitFor(() => sent("bd.php").Any(r => r.bodyText.Contains("{a}rate\n\t{b}yes"))));
		}

		[Fact]
		public void PlayerLogSendsFullBlocksInOrderAndNothingWhenEmpty()
		{
			runToMenu();
			// bdOrder numbers the log's blocks: the first block sent must carry the current value
			// and the next one that value plus one.
			int od = g.cfg.bdOrder;
			for(int i = 0; i < 100; i++)
				g.playerLog.addToLog("shot", i);
			g.playerLog.flush();
			// The test expects the 100 entries to go out as two blocks, the later one ending with
			// entry 99, and this second flush of an emptied log to add none.
			g.playerLog.flush();
			waitForAllSent();
			GameServer.Request[] blocks = sent("bd.php");
			Assert.Equal(2, blocks.Length);
			Assert.Contains("{od}" + od + "\n", blocks[0].bodyText);
			Assert.Contains("{od}" + (od + 1) + "\n", blocks[1].bodyText);
			Assert.Contains("{b}99", blocks[1].bodyText);
		}

		[Fact]
		public void FailuresAreRetriedWithGrowingWaitsAndClientErrorsDropped()
		{
			// With 503 every request fails with a server error, so the important message A keeps
			// being retried.
			GameServer.failWith = 503;
			NetThread.addMessageToRequestQueue("progress.php", "A", new KMLWriter(), NetFlags.IsImportant);
			for(int i = 0; i < 25; i++)
			{
				Thread.Sleep(100);
				NetSend.debugLog(0, "meanwhile");	// new messages don't cut the wait short
			}
			// About 2.5 s have passed; the range 2 to 4 leaves room for scheduling jitter.
			int tries = GameServer.received().Count(r => r.tag == "A");
			Assert.InRange(tries, 2, 4);	// at 0, 0.5 and 1.5 s

			// A 404 is a client error: exactly one more try of A is expected, after which it is
			// dropped.
			GameServer.failWith = 404;
			Assert.True(waitFor(() => GameServer.received().Count(r => r.tag == "A") == tries + 1));
			GameServer.failWith = 0;
			// Once the server works again, all 25 queued debug messages must arrive, while A is
			// never sent again.
			Assert.True(waitFor(() => GameServer.received().Count(r => r.bodyText.Contains("meanwhile")) == 25));
			Assert.Equal(tries + 1, GameServer.received().Count(r => r.tag == "A"));
		}

		[Fact]
		public void OnlyImportantMessagesAreKeptAndLoadingDoesNotDoubleThem()
		{
			ProgramRun.useStorage();
			GameServer.stop();
			NetSend.setOnlinePlayerName("ana");
			NetSend.debugLog(0, "not kept");
			// Only the important name message may be written; the debug line must be left out.
			GameStorage.saveNetworkThreadData();

			KMLTree msg = Assert.Single(KMLTree.createKMLTree(FileIO.readLocalFile("netthread.kml")).findAll("msg"));
			Assert.Equal("player.php", msg.getString("page", null));
			Assert.Equal("NAME", msg.getString("tag", null));
			Assert.Equal((int)NetFlags.IsImportant, msg.getInt("flags", 0));
			Assert.Contains("{n}ana", Encoding.UTF8.GetString(msg.getBytes("data")));

			// Loads the name message back while it is still queued; exactly one player.php request
			// must reach the server, not two.
			GameStorage.loadNetworkThreadData();	// a start while they are still queued
			GameServer.start(port);
			waitForAllSent();
			Assert.Single(sent("player.php"));
		}
	}
}
