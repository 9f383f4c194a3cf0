/*
 * Language picker. Initialize fills langNameList with display names and codes; renderOptions draws
 * one button per entry, each using its language code as the id. Update stores the chosen code in
 * the config and reloads the language data.
 */
using System;
using System.Collections.Generic;
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class MenuLang : GenericMenu
	{
		List<LangNames> langNameList = new List<LangNames>();

		public override void Initialize() 
		{
			// Each entry's code becomes the button id returned by MenuGenerator.RtUpdate and is
			// what ends up in g.cfg.selectedLanguage.
			langNameList.Add(new LangNames { name ="English", code = "en" });
			langNameList.Add(new LangNames { name ="Catalan", code = "ca" });
			langNameList.Add(new LangNames { name ="Spanish", code = "es" });
		}

		public override void Update(TordeNoTime gameTime)
		{
			if (g.backPressed)
			{
				g.backPressed = false;
				g.menuManager.back();
				Sound.playSfx(Sound.back);
			}

			string retVal;
			if (MenuGenerator.RtUpdate(out retVal))
			{
				if (retVal == "back") {
					g.backPressed = true; 
				} else if (retVal != "more") {
					Sound.playSfx(Sound.accept);

					g.cfg.selectedLanguage = retVal;

					Initialization.reloadLanguageData();
				}
			}

			base.Update(gameTime);
		}

		void printLang(int nLang, int x, int y)
		{
			// Grid slots with no entry are skipped, so with three languages only the left column
			// is drawn.
			if(nLang >= langNameList.Count())
				return;

			LangNames l = langNameList[nLang];
			OptionButton.drawButton(l.code, l.name, x, y);
		}

		void renderOptions(TordeNoTime gameTime)
		{
			int dy = 70;
			int x;
			int y = 190;
			int nLang = 0;

			MenuGfx.addBackButton("back");

			// The left column holds entries 0 to 2 and the right column entries 3 to 5, spaced 70
			// pixels apart.
			x = g.guiWidth / 4 + 20;

			printLang(nLang, x, y);
			printLang(nLang + 1, x, y+dy);
			printLang(nLang + 2, x, y+dy*2);

			x = 3 * g.guiWidth / 4 - 20;

			printLang(nLang + 3, x, y);
			printLang(nLang + 4, x, y+dy);
			printLang(nLang + 5, x, y+dy*2);

			OptionButton.drawButton("more", "more", g.guiWidth / 2, 410);
		}


		public override void Draw(TordeNoTime gt) 
		{
			MenuMain.drawBackground();
			GTools.drawMenuBase("language");

			MenuGenerator.RtDraw();
			renderOptions(gt);
		}
	}
}
