/*
 * Sound options menu with SFX and Music buttons and Back. Each press cycles the matching g.cfg
 * setting through 0 to 3 (Mute, 33%, 66%, 100%). The button is then relabelled from the new value,
 * without rebuilding the menu. A music change also calls Music.loadSong(0) after the setting is
 * stored.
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
	class MenuOptionsSound : Snippets.GenericMenu3.GenericMenu
	{
		/// <summary>
		/// Kept as fields so updateControl can change their text after a press.
		/// </summary>
		WnbButtonWidget sfxBtn;
		WnbButtonWidget musicBtn;

		public override void Initialize()
		{
			WnbButtonWidget widget;
			float widElemDelay = 0.05f;  //seconds
			float widgPosY = 200;
			float widgYMargin = 100;
			widgetList.Clear();
			int widgPosX = 240;

			sfxBtn = new WnbButtonWidget(getSfxText(), "sfx", new Vector2(widgPosX,widgPosY+widgYMargin*0),widElemDelay*0);
			widgetList.Add(sfxBtn);
			musicBtn = new WnbButtonWidget(getMusicText(), "music", new Vector2(widgPosX,widgPosY+widgYMargin*1),widElemDelay*1);
			widgetList.Add(musicBtn);

			widget = new WnbButtonWidget("Back","back", new Vector2(widgPosX,widgPosY+widgYMargin*2), widElemDelay*2);
			widgetList.Add(widget);


		}

		/// <summary>
		/// Builds the label from the current setting. A value outside 0 to 3 leaves the percentage
		/// empty, giving just "SFX: ".
		/// </summary>
		String getSfxText()
		{
			string txt = "";
			switch(g.cfg.soundSetting)
			{
			case 0: txt="Mute"; break;
			case 1: txt="33%"; break;
			case 2: txt="66%"; break;
			case 3: txt="100%"; break;
			}

			return "SFX: "+txt;
		} 
		/// <summary>
		/// Same mapping as getSfxText, applied to musicSetting.
		/// </summary>
		String getMusicText()
		{
			string txt = "";
			switch(g.cfg.musicSetting)
			{
			case 0: txt="Mute"; break;
			case 1: txt="33%"; break;
			case 2: txt="66%"; break;
			case 3: txt="100%"; break;
			}

			return "Music: "+txt;
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			if (status == GenericMenuStatus.Stand) updateControl();
		}

		void updateControl()
		{
			
			string retFlag;
			bool ret;
			ret = MenuGenerator.RtUpdate(out retFlag);
			if (ret)
			{
				switch(retFlag)
				{
				case "back": 
					g.backPressed = true;
					break;
				case "sfx":
					// The modulo wraps the cycle: from 3 (100%), (3 + 1) % 4 = 0, so the next
					// press mutes.
					g.cfg.soundSetting=(g.cfg.soundSetting + 1)%4;
					Sound.playSfx(Sound.accept);
					// The label is refreshed only after the setting changes, so it shows the new
					// value.
					sfxBtn.setText(getSfxText());
					break;
				case "music":
					g.cfg.musicSetting=(g.cfg.musicSetting + 1)%4;
					Sound.playSfx(Sound.accept);
					musicBtn.setText(getMusicText());
					Music.loadSong(0);
					break;
				}
			}


			// Back, whether pressed here or flagged elsewhere, closes the menu with the back
			// sound.
			if (g.backPressed)
			{
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				g.menuManager.back();
			}

		}

		public override void Draw(TordeNoTime gameTime)
		{
			MenuGenerator.RtDraw();

			for (int i = 0; i < widgetList.Count; i++)
				widgetList[i].Draw(g.spriteBatch);

		}
	}
}
