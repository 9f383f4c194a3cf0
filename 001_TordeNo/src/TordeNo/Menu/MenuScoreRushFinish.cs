/*
 * End-of-run screen for Score Rush. It shows the score, submits it to the leaderboard for the
 * current difficulty, then shows the player's global and friends rank. updateSendFsm runs on every
 * Update, even during show and hide animations. It waits for sign-in, submits once, then asks for
 * the rank once. Asynchronous callbacks move sendStatus forward, and on success they store
 * rankInfo and add a Leaderboards button. drawRecords shows one message per state. The buttons are
 * Share, which includes the rank once known, Continue while the level is below 200, Back, and Sign
 * in when not signed in at open.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;


using Snippets;
using Snippets.GenericMenu3;

namespace TordeNo.Menu
{
	class MenuScoreRushFinish : Snippets.GenericMenu3.GenericMenu
	{
		private ButtonWithLeadingImageWidget googleSign;
		private ButtonWithLeadingImageWidget googleLeaderboards;

		/// <summary>
		/// ReceivedError and ReceivedRankOK have no case in updateSendFsm, so they are final
		/// states. The two waiting states idle until a callback moves them on.
		/// </summary>
		private enum SendRecordFsm{WaitingToSend, Sending, WaitingResponse, ReceivedSendOk, ReceivedError, WaitingRankResponse, ReceivedRankOK};
		/// <summary>
		/// An enum field starts at its first member, so the machine begins in WaitingToSend without
		/// setup.
		/// </summary>
		private SendRecordFsm sendStatus;
		private LeaderboardRank rankInfo;

		/// <summary>
		/// Called only from the rank callback, so this button appears once a rank has arrived, and
		/// with no entry delay.
		/// </summary>
		private void addLeaderboardsButton()
		{
			googleLeaderboards = new ButtonWithLeadingImageWidget(MenuGfx.androidLeaderboards, "Learderboards", "leaderboards",
			                                                      new Vector2(g.guiWidth/2, 350), 0);
			widgetList.Add(googleLeaderboards);
		}

		//FSM que envia l'score
		private void updateSendFsm()
		{
			string leaderboardId = "";
			switch(sendStatus)
			{
			case SendRecordFsm.WaitingToSend:
				if (g.gamesServices.IsSignedIn()) sendStatus=SendRecordFsm.Sending;
				break;
			case SendRecordFsm.Sending:
				leaderboardId = LeaderboardManager.getLeaderboardId(g.partida.dificultat);
				int score = g.partida.score;
				// The state changes before SubmitScore is called. The next frame therefore cannot
				// submit again, and a callback that runs at once is not overwritten afterwards.
				sendStatus = SendRecordFsm.WaitingResponse;
				g.gamesServices.SubmitScore(leaderboardId, score,
					(success) => 
				 	{
					if (success) sendStatus=SendRecordFsm.ReceivedSendOk;
					else sendStatus=SendRecordFsm.ReceivedError;
				});
				break;
			case SendRecordFsm.ReceivedSendOk:
				// Moved first for the same reason, so the rank is requested only once.
				sendStatus = SendRecordFsm.WaitingRankResponse;
				//demanar leaderboard rank
				leaderboardId = LeaderboardManager.getLeaderboardId(g.partida.dificultat);
				g.gamesServices.GetRankForCurrentPlayer(leaderboardId, (rank) => 
					{
					// A null rank counts as an error, which stops the machine.
					if (rank == null) sendStatus = SendRecordFsm.ReceivedError;
					else 
					{
						sendStatus = SendRecordFsm.ReceivedRankOK;
						rankInfo = rank;
						addLeaderboardsButton();
					}
				});
				break;
			case SendRecordFsm.WaitingResponse:
				break;
			}
		}

		public override void Initialize()
		{
			WnbButtonWidget wnbWidget;
			float elementDelay = 0.05f; //segons
			float posButtonY = 510;
			float marginButton = 80;

			int numVisible = 0;

			widgetList.Clear();
			int posX = 240;

			ButtonWithLeadingImageWidget shareWidget;
			shareWidget = new ButtonWithLeadingImageWidget(MenuGfx.share, "Share", "share", new Vector2(posX, posButtonY-50), elementDelay*numVisible);
			shareWidget.iconOffset = new Vector2(0, -5);
			widgetList.Add(shareWidget);
			numVisible++;

			// Continue appears only for levels below 200. Buttons after it move up one slot when
			// it is absent, because numVisible counts only the buttons added.
			if (TordeNo.g.partida.level < 200) 
			{
				wnbWidget = new WnbButtonWidget("Continue", "continue", new Vector2(posX, posButtonY + marginButton * numVisible),
				                                elementDelay * numVisible);
				widgetList.Add(wnbWidget);
				numVisible++;
			}

			wnbWidget = new WnbButtonWidget("Back to menu", "back", new Vector2(posX, posButtonY + marginButton * numVisible), elementDelay * numVisible);
			widgetList.Add(wnbWidget);
			numVisible++;
			// The Sign in button exists only if the player was not signed in when the menu opened.
			// updateControl hides it once sign-in succeeds.
			if (!TordeNo.g.gamesServices.IsSignedIn())
			{
				googleSign = new ButtonWithLeadingImageWidget(MenuGfx.androidGooglePlayServices, "Sign in", "gpSign", new Vector2(posX, 350), elementDelay*numVisible);
				widgetList.Add(googleSign);
				numVisible++;
			}
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			// The state machine advances before input and regardless of menu status.
			updateSendFsm();
			if (status == GenericMenuStatus.Stand) updateControl();



		}

		string getDifString(int dif)
		{
			switch(dif)
			{
			case 0: return "Very Easy";
			case 1: return "Easy";
			case 2: return "Normal";
			case 3: return "Hard";
			case 4: return "Very Hard";
			default: return "";
			}
		}

		void updateControl()
		{
			if (googleSign!=null && g.gamesServices.IsSignedIn())
			{
				googleSign.hide();
			}

			string retFlag;
			bool ret;
			ret = MenuGenerator.RtUpdate(out retFlag);
			if (ret)
			{
				switch(retFlag)
				{
				case "sound":
					Sound.playSfx(Sound.accept);
					g.menuManager.addMenu(new MenuOptionsSound());
					break;
				case "continue":
					Sound.playSfx(Sound.accept);
					// Continue resumes play from the level the run reached.
					g.partida.nLevel = g.partida.level;
					g.game.loadLevel();
					g.mainFSM.initPlay();
					break;
				case "gpSign" :
					Sound.playSfx(Sound.accept);
					g.gamesServices.SignInClicked();
					break;
				case "leaderboards":
					LeaderboardManager.showLeaderboard(g.partida.dificultat);
					break;
				case "share":
				{
					int score = g.partida.score;
					string dif = getDifString(g.partida.dificultat);
					string link = "https://brickgame.example/get";
					// The rank is added to the shared text only after a rank response has set
					// rankInfo.
					if (rankInfo != null) 
						GTools.share( String.Format("I just scored {0} in Master Brick Breaker. Ranked #{1} in {2}. {3}", score, rankInfo.globalRank, dif, link));
					else
						GTools.share( String.Format("I just scored {0} in Master Brick Breaker. {1}", score, link) );
				}
					break;
				case "back":
					g.backPressed = true;
					break;
				}
			}

			if (g.backPressed)
			{
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				g.menuManager.back();
			}
		}
		void drawRecords()
		{
			int x = g.guiWidth/2;
			// Nothing is drawn while the menu is hiding or hidden, so the panel does not linger
			// over the exit animation.
			if (status == GenericMenuStatus.Hiding || status == GenericMenuStatus.Hidden) return;
			// A translucent blue panel from x = 80 to guiWidth - 80 and y = 100 to 300.
			RectangleDrawer.draw(g.spriteBatch, new Rectangle(80, 100, g.guiWidth - 160, 200),new Color(0, 0, 255, 128), -1);
				PrintFlags printFlags = PrintFlags.Centered | PrintFlags.VCentered | PrintFlags.useBuffers;

				g.ingameFont.setDefaultColor(Color.White);
				g.ingameFont.setScale(0.8f);

				g.ingameFont.print(g.spriteBatch, x, 120, String.Format("Your score: {0}", g.partida.score), printFlags);

				switch(sendStatus)
				{
				// WaitingToSend lasts until the player is signed in, and it is shown as "No
				// connection."
				case SendRecordFsm.WaitingToSend:
					g.ingameFont.print(g.spriteBatch,
				                   x, 160,
					               String.Format("No connection."), printFlags);
					break;
				case SendRecordFsm.ReceivedError:
					g.ingameFont.print(g.spriteBatch,
					                   x, 160,
					                   String.Format("Error sending record."), printFlags);
					break;
				case SendRecordFsm.Sending:
				case SendRecordFsm.WaitingResponse:
				{
					string txt = "Sending record ";
					// (totalMilis / 1000) % 4 cycles from 0 to 3 dots once per second. At 2500 ms
					// it gives 2 dots.
					for (var k=0; k<(g.tordeNoTime.totalMilis/1000)%4; k++)
					{
						txt+=".";
					}
					g.ingameFont.print(g.spriteBatch,	x, 160, txt, printFlags);
				}
					break;
				case SendRecordFsm.ReceivedSendOk:
				case SendRecordFsm.WaitingRankResponse:
					g.ingameFont.print(g.spriteBatch,
						x, 160,
						String.Format("Record sent."), printFlags);
					{
						string txt = "Waiting rank info ";
						for (var k=0; k<(g.tordeNoTime.totalMilis/1000)%4; k++)
						{
							txt+=".";
						}
						g.ingameFont.print(g.spriteBatch,	x, 220, txt, printFlags);
					}
					break;
				case SendRecordFsm.ReceivedRankOK:
					g.ingameFont.print(g.spriteBatch,
						x, 160,
						String.Format("Record sent."), printFlags);
					// Guards the rank lines in case rankInfo is not set.
					if (rankInfo!=null)
					{
						string txt = String.Format("Global rank: {0}", rankInfo.globalRank);
						g.ingameFont.print(g.spriteBatch,
							x, 220, txt, printFlags);
						txt = String.Format("Friends rank: {0}", rankInfo.socialRank);
						g.ingameFont.print(g.spriteBatch, x, 260, txt,	printFlags);
					}
					break;
				}


		}

		public override void Draw(TordeNoTime gameTime)
		{
			MenuGenerator.RtDraw();

			for (int i = 0; i < widgetList.Count; i++)
				widgetList[i].Draw(g.spriteBatch);

			// Records are drawn after the widgets, so the panel sits on top of them.
			drawRecords();
		}
	}

}
