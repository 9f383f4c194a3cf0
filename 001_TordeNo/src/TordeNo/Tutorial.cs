/*
 * Drives the in-game tutorial from one static step counter, currentIndex, which selects the hints
 * drawn each frame on the levels picked by levelRequiresTutorial. draw dispatches to a per-level
 * routine. The rail-shooter routine also advances currentIndex from player state, while the other
 * two only read it and set global input locks. Hints combine drawMessage boxes of localized text
 * with hand icons from showFinger, animated from g.tordeNoTime.totalMilis. drawArrows adds
 * world-space arrows, inmenuDraw covers the in-game menu and shop, and showHelpOnLowAmmoOrHP shows
 * low-health and low-ammo prompts.
 */
using System;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
	//*********************************************************************
	static class Tutorial
	{
		//*********************************************************************
		static private int _currentIndex = 0;

		/// <summary>
		/// Every assignment, including currentIndex++, goes through this setter, so each step
		/// change records a tracker event unless the game is online.
		/// </summary>
		static public int currentIndex
		{
			get { return _currentIndex; }
			set { 
				_currentIndex = value; 
				if (!g.partida.onlineGame)
					TrackerManager.trackEvent("tutorial", "tutorial", string.Format("index_{0}", _currentIndex));
			}
		}
		//*******************************************************************************
		static public bool levelRequiresTutorial()
		{
			// Matches the dispatch in draw: in rail mode only city 0 level 0; otherwise any level
			// of city -1, or city 0 level 0.
			if (g.partida.onlineGame)
				return false;
			
			if (pcfg.railModeVersion)
			{
				if (g.partida.nCity==0 && g.partida.nLevel==0)
					return true;
				else
					return false;
			}
			
			if (g.partida.nCity == -1)
				return true;
				
			if (g.partida.nCity==0 && g.partida.nLevel==0)
				return true;
			
			return false;			
		}
		//*******************************************************************************
		static public void drawMessage(int xCenter, int y, string msg)
		{
			int iY, nLongestWidth=-1, i;
			int LINE_HEIGHT=30;
			int WALL_WIDTH=16;
			int WALL_HEIGHT=20;
			int width;
			
			msg= Lang.getText(msg);
			string[] strSplit = msg.Split('\n');
			for (i=0; i<strSplit.Length; i++)
			{
				width = (int)g.menuFont.getTextWidth(strSplit[i]);
				if (width > nLongestWidth)
					nLongestWidth = width;
			}
			
			Rectangle r = new Rectangle(xCenter-nLongestWidth/2, y, nLongestWidth, strSplit.Length*LINE_HEIGHT);
			r.X -= WALL_WIDTH/2;
			r.Y -= WALL_HEIGHT/2;
			r.Width += WALL_WIDTH;
			r.Height += WALL_HEIGHT;

					
			RectangleDrawer.draw(g.spriteBatch, r, new Color(128,64,255, 192), -1f);
			RectangleDrawer.draw(g.spriteBatch, r, new Color(128,64,255, 192), -1f);

			
			
			iY = y+4;
			for (i=0; i<strSplit.Length; i++)
			{
				g.menuFont.print(g.spriteBatch, xCenter, iY, strSplit[i], PrintFlags.Centered);
				iY += LINE_HEIGHT;
			}
		}
		//*******************************************************************************
		static private bool blinkWhenCurrentIndex(int desiredIndex)
		{
			// Returns true to hide an element: hidden before the step is reached, steady once it
			// is passed, and shown only in the first 1000 ms of every 2000 ms while it is current.
			if (currentIndex < desiredIndex)
				return true;
				
			if (currentIndex > desiredIndex)
				return false;
				
			if (g.tordeNoTime.totalMilis % 2000 < 1000)
				return false;
			else
				return true;
		}
		//*******************************************************************************
		static public void draw(TordeNoTime kgt)
		{
			// Called every frame; online games get no tutorial drawing.
			if (g.partida.onlineGame)
				return;
				
			if (pcfg.railModeVersion)
			{
				if (g.partida.nCity==0 && g.partida.nLevel==0)
					drawLevelZeroRailShooter(kgt);
				return;
			}
				
			if (g.partida.nCity == -1)
				drawLevelMinusOne(kgt);
				
			if (g.partida.nCity==0 && g.partida.nLevel==0)
				drawLevelZero(kgt);
		}
		//*******************************************************************************
		static private void drawLevelZeroRailShooter(TordeNoTime kgt)
		{
			// Steps: 0 walk, 1 wait for the rail path to reach node 1, 2 pick items, 3 walk again,
			// 4 aim and shoot, 5 every hint shown with no further advance. The checks run in order
			// within one call, so several steps can advance in one frame, e.g. 0 to 1 to 2 when
			// already moving past node 0.
			Rectangle r, pad;
			Vector2 fingerPos;
			
			if ((currentIndex == 0) || (currentIndex == 3)) //move
			{
				fingerPos = showFinger( new Vector2(740, 220), 
										new Vector2(740, 170), 
										700, 300, 300, 0, true);
				g.defaultFont.print(g.spriteBatch, fingerPos.X - 30, fingerPos.Y + 30, "WALK", 
											PrintFlags.RightAlign);
											
				// Moving advances step 0 to 1 and step 3 to 4.
				if (Control.railSpeed > 0)
					currentIndex++;
					
				// Still at step 3 means the player is not moving; standing at a node whose
				// stopOrGo is 2 advances to 4 as well.
				if (currentIndex == 3) // stop because a block
				{
					var railPos = Control.getRailPosition();
					RailNode node = railPos.path.nodeList[ railPos.pathNode ];
					if (node != null && node.stopOrGo == 2)
						currentIndex++;
				}
			}
			
			if ((currentIndex == 1) && (Control.getRailPosition().pathNode >= 1))
			{
				currentIndex = 2;
			}
			
			if (currentIndex == 2) // pick items
			{
				fingerPos = showFinger( new Vector2(140, 187), 
										new Vector2(100, 187), 
										700, 300, 300, 0, false);
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 50, fingerPos.Y + 10, "pickItems");
				
				// Advances when an item was picked within the last 1000 ms.
				if (Control.lastTimePicked + 1000 > g.tordeNoTime.totalMilis)
					currentIndex = 3;
			}
			
			if (currentIndex >= 4)
			{
				pad = MenuGfx.virtualPad;
				r = new Rectangle(g.guiWidth - 200, g.guiHeight-170, 160, 160);
				g.spriteBatch.Draw(g.img.menuTexture, r,  pad, new Color(255, 255, 255, 128));
				r = new Rectangle(648, g.guiHeight-122, 60, 60);
			}
			
			
			if (currentIndex == 4) // aim
			{
				float angle = MathHelper.ToDegrees((float)Math.Atan2((double)g.player.direction.Y, (double)g.player.direction.X));
				int slideTime = 1200;
				Vector2 p1 = new Vector2(610, 380);
				Vector2 p2 = new Vector2(740, 380);
				
				// Switches direction every 1200 ms, so the hand sweeps back and forth between p1
				// and p2.
				if (g.tordeNoTime.totalMilis % (slideTime*2) < slideTime)
				{
					fingerPos = showFinger(p1, p2, slideTime, 0, 0, 0, true);
				}
				else
				{
					fingerPos = showFinger(p2, p1, slideTime, 0, 0, 0, true);
				}
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 0, fingerPos.Y + 70, "AIM", 
											PrintFlags.Centered);
			}
			
			// Shares step 4 with the aim hint, so both show together; six kills move on to step 5.
			if (currentIndex == 4) // shoot
			{
				fingerPos = showFinger( new Vector2(180, 387), 
										new Vector2(140, 387), 
										700, 300, 300, 0, false);
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 50, fingerPos.Y + 10, "SHOOT");
				
				if (g.partida.nKills >= 6)
					currentIndex = 5;
			}
			
			
			// Hands with no end point and no flashing stay still; the rail label reads STOP while
			// railSpeed is non-zero.
			if (currentIndex == 5)
			{
				fingerPos = showFinger( new Vector2(140, 387), 
										0,
										false);
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 50, fingerPos.Y + 10, "SHOOT");
				
				fingerPos = showFinger( new Vector2(110, 187), 0, false);
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 50, fingerPos.Y + 10, "pickItems");
				string msg = "WALK"; 
				if (Control.railSpeed != 0)
					msg = "STOP";
				fingerPos = showFinger( new Vector2(740, 170), 0, true);
				g.defaultFont.print(g.spriteBatch, fingerPos.X - 30, fingerPos.Y + 30, msg, 
											PrintFlags.RightAlign);
			}
		}
		//*******************************************************************************
		static private void drawLevelZero(TordeNoTime kgt)
		{
			// Touch tutorial for city 0 level 0; it never changes currentIndex, and it sets
			// g.forceActionButton, g.lockHorizontalMovement and g.lockTurn by step.
			Rectangle r, pad;
			int xCenter = 72;
			Vector2 fingerPos;
			
			if (currentIndex == 2)
			{
				drawMessage(xCenter + 560, 160, "tuto3");
				g.forceActionButton = true;
			}
			
			if (currentIndex == 3)
			{
				drawMessage(240, 80, "tuto2");
				g.forceActionButton = false;
			}
			
			// The left pad blinks during step 0 and is steady afterwards; the right pad appears at
			// step 3, blinking while step 3 is current.
			pad = MenuGfx.virtualPad;
			r = new Rectangle(40, g.guiHeight-170, 160, 160);
			if (! blinkWhenCurrentIndex(0))
			{
				g.spriteBatch.Draw(g.img.menuTexture, r,  pad, Color.White);
				r = new Rectangle(89, g.guiHeight-122, 60, 60);
			}
			if (currentIndex >= 3)
			{
				r = new Rectangle(g.guiWidth - 200, g.guiHeight-170, 160, 160);				
				if (! blinkWhenCurrentIndex(3))
				{
					g.spriteBatch.Draw(g.img.menuTexture, r,  pad, Color.White);
					r = new Rectangle(648, g.guiHeight-122, 60, 60);
				}
			}
			
			
			// Step 0 locks sideways movement and turning; step 1 releases sideways movement, while
			// turning stays locked until step 2 finds a touch action available.
			if (currentIndex == 0) // drag
			{
				fingerPos = showFinger( new Vector2(120, 370), 
										new Vector2(120, 270), 
										2400, 700, 700, 0, true);
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 30, fingerPos.Y + 30, "DRAG");
				g.lockHorizontalMovement = true;				
				g.lockTurn = true;
			}
			if (currentIndex == 1) // turn
			{
				g.lockHorizontalMovement = false;
				fingerPos = showFinger( new Vector2(120, 380), 
										new Vector2(220, 380), 
										2400, 700, 700, 0, true);
				g.defaultFont.print(g.spriteBatch, fingerPos.X + 30, fingerPos.Y + 30, "DRAG");
				
				fingerPos = showFinger( new Vector2(670, 200), 
										new Vector2(670, 190), 
										2400, 700, 700, 200, true);
				g.defaultFont.print(g.spriteBatch, fingerPos.X - 50, fingerPos.Y + 60, "TOUCH");
			}
			
			if (currentIndex == 2)
			{
				if (Control.isTouchActionAvailable())
				{
					g.lockTurn = false;
				
					fingerPos = showFinger( new Vector2(120, 200), 
											new Vector2(120, 190), 
											2400, 700, 700, 200, true);
					g.defaultFont.print(g.spriteBatch, fingerPos.X - 50, fingerPos.Y + 60, "TOUCH");
				}
			}
			
			// Heading in degrees from Atan2, between -180 and 180; within 10 degrees of zero no
			// hint is drawn, otherwise the sign picks the drag direction.
			if (currentIndex == 3) // aim
			{
				float angle = MathHelper.ToDegrees((float)Math.Atan2((double)g.player.direction.Y, (double)g.player.direction.X));
				
				if (Math.Abs(angle) < 10)
				{
					// no need to show text
				}
				else
				{
					if (angle <= 0)
					{
						fingerPos = showFinger( new Vector2(570, 360), 
												new Vector2(670, 360), 
												2400, 700, 700, 0, true);
						g.defaultFont.print(g.spriteBatch, fingerPos.X + 10, fingerPos.Y + 90, 
										"DRAG RIGHT", PrintFlags.Centered);
					}
					else
					{
						fingerPos = showFinger( new Vector2(670, 360), 
												new Vector2(570, 360), 
												2400, 700, 700, 0, true);
						g.defaultFont.print(g.spriteBatch, fingerPos.X + 10, fingerPos.Y + 90, 
										"DRAG LEFT", PrintFlags.Centered);
					}
				}
			}
			
			if (currentIndex == 1) // shoot
			{
				GTools.drawFireButton(255);
			}
			
			if (currentIndex == 2) //open
			{
				GTools.drawActionButton(255);
			}
		}
		//*******************************************************************************
		static private void drawLevelMinusOne(TordeNoTime kgt)
		{
			// Tutorial for city -1, steps 0 to 8, reading currentIndex without changing it. With
			// IPhoneUsesKeyboard false, the text-key messages and touch finger hints are the
			// branches taken.
			Rectangle r, pad;
			bool IPhoneUsesKeyboard = false;
			Vector2 fingerPos;
			int xCenter = 72;


			pad = MenuGfx.virtualPad;

			if (!IPhoneUsesKeyboard)
			{
				r = new Rectangle(40, g.guiHeight-170, 160, 160);
				if (!blinkWhenCurrentIndex(0))
				{
					g.spriteBatch.Draw(g.img.menuTexture, r,  pad, Color.White);
				}
			}
			// The right pad sits 260 pixels above the bottom edge and blinks during step 1.
			r = new Rectangle(g.guiWidth-160-40, g.guiHeight-220-40, 160, 160);
			if (!blinkWhenCurrentIndex(1))
			{
				g.spriteBatch.Draw(g.img.menuTexture, r,  pad, Color.White);
			}

			if (! IPhoneUsesKeyboard)
			{
					if (currentIndex==0)
						drawMessage(xCenter + 560, 300, "tuto1");
						
					if (currentIndex==1)
						drawMessage(240, 100, "tuto2");

					if (currentIndex==2)
						drawMessage(xCenter + 560, 160, "tuto3");
						
					if (currentIndex==3)
						drawMessage(240, 160, "tuto4");
						
					if (currentIndex==4)
						drawMessage(220, 160, "tuto5");
			}
			else
			{
					if (currentIndex==0)
						drawMessage(xCenter + 560, 300, "Use the Up and Down\narrows to move your\ncharacter through\nthe corridor.\nUse N,M keys to strafe.");

					if (currentIndex==1)
						drawMessage(240, 160, "Use the Left and Right\narrows to turn around\nthe corner");

					if (currentIndex==2)
						drawMessage(xCenter + 560, 160, "Get close to the\ndoor, then press the\nSPACE key.");

					if (currentIndex==3)
						drawMessage(240, 160, "Fire the barrels\npressing the Right Control key.");

					if (currentIndex==4)
						drawMessage(220, 160, "Open the door with\nthe switch on the RIGHT\n(SPACE key).");

			}
			
			
			if (currentIndex==5)
				drawMessage(xCenter + 540, 160, "tuto6");
			
			// Step 6 waits for at least 10 ammo in slot 0. Until then the action button is locked
			// and, in the main in-game menu, a hand points near the top right. Once reached, tuto8
			// shows and the button is unlocked.
			if (currentIndex == 6)
			{
				if (g.player.ammoInfo[0].amount < 10)
				{
					g.lockActionButton = true;
					if (g.partida.ingameMenu == IngameMenuType.MainMenu)
					{
						string msg = "tuto7";
						if (IPhoneUsesKeyboard)
							msg += "\npressing ESCAPE.";
						
						drawMessage(160, 150, msg);
						showFinger( new Vector2(g.guiWidth-80, 110), 
									new Vector2(g.guiWidth-80, 80), 
									1000, 0, 0, 1000, true);
					}
				}
				else
				{
					drawMessage(xCenter + 600, 150, "tuto8");
					g.lockActionButton = false;
				}
			}
			
			if (currentIndex == 7)
			{
				if (g.player.hasKey(0))
				{
					drawMessage(180, 150, "tuto9");
				}
				else 
				{
					drawMessage(140, 150, "tuto10");
				}
			}
			
			if (currentIndex == 8)
			{
				drawMessage(140, 160, "tuto11");
			}
			
			if (!IPhoneUsesKeyboard)
			{
				
				if (currentIndex == 0) // drag (move)
				{
					fingerPos = showFinger(new Vector2(120, 370), 
											new Vector2(120, 270), 
											2400, 700, 700, 0, true);
					g.defaultFont.print(g.spriteBatch, fingerPos.X + 30, fingerPos.Y + 30, "DRAG");
				}
				
				
				if (currentIndex == 1) // drag (turn)
				{
					float angle = MathHelper.ToDegrees((float)Math.Atan2((double)g.player.direction.Y, (double)g.player.direction.X));
					
					// Picks the drag hint from the heading: beyond 150 degrees either way drag up,
					// 0 to 150 drag right, -150 to 0 drag left.
					if (angle < -150 || angle > 150)
					{
						fingerPos = showFinger( new Vector2(120, 270), 
												new Vector2(120, 170), 
												2400, 700, 700, 0, true);
						g.defaultFont.print(g.spriteBatch, fingerPos.X + 30, fingerPos.Y + 30, "DRAG UP");
					}
					else if (angle <= 150 && angle > 0)
					{
						fingerPos = showFinger( new Vector2(570, 280), 
												new Vector2(670, 280), 
												2400, 700, 700, 0, true);
						g.defaultFont.print(g.spriteBatch, fingerPos.X + 10, fingerPos.Y + 90, 
										"DRAG RIGHT", PrintFlags.Centered);
					}
					else
					{
						fingerPos = showFinger( new Vector2(670, 280), 
												new Vector2(570, 280), 
												2400, 700, 700, 0, true);
						g.defaultFont.print(g.spriteBatch, fingerPos.X + 10, fingerPos.Y + 90, 
										"DRAG LEFT", PrintFlags.Centered);
					}
				}
				
				if (currentIndex == 2)
				{
					
					// With a touch action available, a sideways hand points near the top left;
					// otherwise the drag-up hint repeats.
					if (Control.isTouchActionAvailable())
					{
						fingerPos = showFinger( new Vector2(250, 120), 
												new Vector2(230, 120), 
												2400, 700, 700, 200, false);
					}
					else
					{
						fingerPos = showFinger( new Vector2(120, 270), 
												new Vector2(120, 170), 
												2400, 700, 700, 0, true);
						g.defaultFont.print(g.spriteBatch, fingerPos.X + 30, fingerPos.Y + 30, "DRAG UP");
					}
				}
				
				if (currentIndex == 3)
				{
					fingerPos = showFinger( new Vector2(670, 200), 
											new Vector2(670, 190), 
											2400, 700, 700, 200, true);
				}
			}
					
			// Runs every frame of this level: slot 0 ammo is kept at least 2 during step 3, and hp
			// is raised back to 50 whenever it drops below.
			if (currentIndex == 3 && g.player.ammoInfo[0].amount < 2) g.player.ammoInfo[0].amount = 2;
			if (g.player.hp < 50) g.player.hp = 50;
			
			if (currentIndex == 3 || currentIndex == 7)
				GTools.drawFireButton(255);
		}
		//*******************************************************************************
		static public void drawArrows(MultiQuadBatch<QuadBatchAlpha> multiBatch)
		{
			// Rail mode gets no arrows. In city -1 one upright arrow shows only in the second half
			// of each 2000 ms cycle.
			if (pcfg.railModeVersion)
				return;

			if (g.partida.nCity==-1 && (g.tordeNoTime.totalMilis%2000>1000) )	{	// Only do the arrow pointing at the end of level 0 blink
				drawArrow(multiBatch, new Vector3(16.02f, 0.75f, 34.5f), new Vector3(0,0,1), new Vector3(0,1,0));
			}
			// City 0 level 0 gets 26 flat arrows 0.01 above the floor, running along z from 46.5
			// down to 34.0 in 0.5 steps. Ten more run along x from 16.5 to 21.0 at z 33.5. An
			// upright arrow at z 11.5 blinks like the one above.
			if (g.partida.nCity==0 && g.partida.nLevel==0) {
				Vector3 pointTo = new Vector3(16.02f, 1.75f, 45.5f);
				for (int x = 0; x < 26; x++) {
					drawArrow(multiBatch, new Vector3(16.5f, 0.01f, 46.5f-x*0.5f), new Vector3(1,0,0), new Vector3(0,0,1));
				}
				for (int x = 0; x < 10; x++) {
					drawArrow(multiBatch, new Vector3(16.5f+x*0.5f, 0.01f, 33.5f), new Vector3(0,0,1), new Vector3(-1,0,0));
				}
				
				if (g.tordeNoTime.totalMilis%2000>1000)	// Only do the arrow pointing at the end of level 0 blink
					drawArrow(multiBatch, new Vector3(16.98f, 0.75f, 11.5f), new Vector3(0,0,-1), new Vector3(0,1,0));
			}
		}
		//*******************************************************************************
		static private void drawArrow(MultiQuadBatch<QuadBatchAlpha> batch, Vector3 position, Vector3 right, Vector3 up)
		{
			// Builds one quad centred on position and lifted 0.01. Its world size is the arrow
			// sprite's pixel size over 512, so a 64-pixel-wide sprite gives 0.125 units. right and
			// up set its orientation, and the corners carry texture coordinates scaled by 1 over
			// the texture width.
			float scale = 1f;
			Rectangle r = ParticleRect.arrow;
				
			var tex = g.tex.particlesTex;
			float dx = 1f / tex.Width;
			float dy = 1f / tex.Width;

			Vector3 p = position + new Vector3(0,0.01f,0);
				
			right = right * scale*r.Width/512f;
			up = up * scale*r.Height/512f;
				
			Color c = Color.White;
			Vector2 tr = new Vector2((r.X+r.Width)*dx, (r.Y+r.Height)*dy);
			Vector2 br = new Vector2((r.X)*dx, (r.Y+r.Height)*dy);
			Vector2 bl = new Vector2((r.X)*dx, (r.Y)*dy);
			Vector2 tl = new Vector2((r.X+r.Width)*dx, (r.Y)*dy);
				
			batch.getBatch(tex).addVertex(p-right*0.5f-up*0.5f, tr, c);
			batch.getBatch(tex).addVertex(p+right*0.5f-up*0.5f, br, c);
			batch.getBatch(tex).addVertex(p+right*0.5f+up*0.5f, bl, c);
			batch.getBatch(tex).addVertex(p-right*0.5f+up*0.5f, tl, c);
		}
		//*******************************************************************************
		static public void inmenuDraw()
		{
			// Menu side of step 6. While slot 0 ammo is below 10, it prompts in the main menu and
			// then in the shop. Above 10, a shop hand points upward. Exactly 10 matches no branch.
			if (currentIndex == 6)
			{
				if (g.partida.ingameMenu == IngameMenuType.MainMenu
					&& g.player.ammoInfo[0].amount < 10)
				{
					drawMessage(160, 100, "tuto12");
					showFinger( new Vector2(g.guiWidth-50, 165), 
								new Vector2(g.guiWidth-80, 165), 
								1000, 0, 0, 1000, false);
				}
				else if (g.partida.ingameMenu == IngameMenuType.Shop
					&& g.player.ammoInfo[0].amount < 10)
				{
					drawMessage(560, 300, "tuto13");
					showFinger( new Vector2(g.guiWidth/2-20, 179), 
								new Vector2(g.guiWidth/2-50, 179), 
								1000, 0, 0, 1000, false);
				}
				else if (g.partida.ingameMenu == IngameMenuType.Shop
					&& g.player.ammoInfo[0].amount > 10)
				{
					string msg = "\n" + g.t("tuto14") + "\n";
					drawMessage(560, 100, msg);
					showFinger( new Vector2(620, 90), 
								new Vector2(620, 50), 
								1000, 0, 0, 1000, true);
				}
			}
		}
		
		/// <summary>
		/// Maps the elapsed fraction of a cycle, 0 to 1, to a screen position.
		/// </summary>
		delegate Vector2 FingerControl(float movementPercentage);
		//*******************************************************************************
		static private Vector2 showFinger(Vector2 pos,
									float flashingPeriod, bool vertical)
		{
			// With start equal to end, every branch of the main overload yields the same point, so
			// the hand stays put and flashes only if flashingPeriod is positive.
			return showFinger(pos, pos, 0, 0, 0, flashingPeriod, vertical);
		}
		//*******************************************************************************
		static public Vector2 showFinger(Vector2 start, Vector2 end,
									float movementPeriod, 
									float startHoldTime, float endHoldTime, 
									float flashingPeriod, bool vertical)
		{
			// Draws a hand animated from totalMilis and returns its position so callers can place
			// labels beside it. Frame 1 shows in the second half of each flashingPeriod: period
			// 1000 at t 1700 gives interval 700, so frame 1. Motion cycles through startHoldTime
			// at start, movementPeriod sliding linearly, then endHoldTime at end. With 2400, 700,
			// 700 the cycle is 3800 ms, and t 5000 gives interval 1200, about 21 percent of the
			// way.
			Vector2 pos;
			float interval;
			int n, t = g.tordeNoTime.totalMilis;
		
			//flashing
			n = 0;
			if (flashingPeriod > 0)
			{
				interval = t - flashingPeriod * (int)(t / flashingPeriod);
				if (interval > flashingPeriod/2)
					n = 1;
			}
			
			//position
			float period = movementPeriod + startHoldTime + endHoldTime;
			interval = t - period * (int)(t / period);
			pos = start;
			if (interval < startHoldTime)
			{
				pos = start;
			}
			else if (interval < startHoldTime + movementPeriod)
			{
				float percent = (interval-startHoldTime) / movementPeriod;
				pos = start + ((end - start) * percent);
			}
			else
			{
				pos = end;
			}

			if (vertical)
				MenuGfx.drawVHandIcon((int)pos.X, (int)pos.Y, n);
			else
				MenuGfx.drawHandIcon((int)pos.X, (int)pos.Y, n);
			
			return pos;
		}
		//*******************************************************************************
		static private Vector2 showFinger(FingerControl fingerControlFunc,
									float totalPeriod, 
									float flashingPeriod)
		{
			// Like the main overload, but fingerControlFunc gives the position from the elapsed
			// fraction of totalPeriod; it always draws the sideways hand.
			Vector2 pos;
			float interval;
			int n, t = g.tordeNoTime.totalMilis;
		
			//flashing
			n = 0;
			if (flashingPeriod > 0)
			{
				interval = t - flashingPeriod * (int)(t / flashingPeriod);
				if (interval > flashingPeriod/2)
					n = 1;
			}
			
			//time
			interval = t - totalPeriod * (int)(t / totalPeriod);
			
			pos = fingerControlFunc((interval)/totalPeriod);
			
			MenuGfx.drawHandIcon((int)pos.X, (int)pos.Y, n);

			return pos;
		}
		
		//***************************************************
		static public void showHelpOnLowAmmoOrHP()
		{
			// With more than 9 cash or any coins, hp below 30 alternates each second between a
			// hand near the top right and the lowHealth message. It then returns, so the low-ammo
			// hint never shows at the same time. Otherwise the ammo hint alternates every 500 ms
			// when GTools allows it.
			int yoffset = 0;
			if (g.partida.onlineGame)
				return;
				
			if (MoneyManager.getTotalCash() > 9 || MoneyManager.getTotalCoins() > 0)
			{
				if (g.player.hp < 30)
				{
					//low health
					if (g.tordeNoTime.totalMilis % 2000 < 1000)
						showFinger( new Vector2(g.guiWidth-140, 70 + yoffset), 
									new Vector2(g.guiWidth-140, 40 + yoffset), 
									1000, 0, 0, 1000, true);
					else
						drawMessage(g.guiWidth-133, 90 + yoffset, g.tUP("lowHealth"));
					
					return;
				}
			}

			if (GTools.canShowMessageLowOnAmmo() )
			{
				//low ammo
				if (g.tordeNoTime.totalMilis % 1000 < 500)
					showFinger( new Vector2(g.guiWidth-140, 40 + yoffset), 
								new Vector2(g.guiWidth-140, 10 + yoffset), 
								1000, 0, 0, 1000, true);
				else
					drawMessage(g.guiWidth-120, 80 + yoffset, g.tUP("getAmmo"));


			}
		}
	}
}
