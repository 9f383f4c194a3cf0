/*
 * Settings screen for sound-effect and music volume, with a credit button that opens a browser.
 * Each volume is stored in g.cfg as a level from 0 to 3, stepped by clicks in Update and shown as
 * a percentage in renderOptions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Snippets;

namespace TordeNo.Menu
{
    class MenuSound:GenericMenu
    {
        public override void Initialize()
        {
        }

        public override void Update(TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                Sound.playSfx(Sound.back);
                g.backPressed = false;
                g.menuManager.back();
            }

            string clickKey;
            if (MenuGenerator.RtUpdate(out clickKey))
            {
                switch (clickKey)
                {
                    case "sfx":
                        // Steps through 0..3 and wraps, so 3 goes back to 0 (OFF).
                        g.cfg.soundSetting = (g.cfg.soundSetting + 1) % 4;
                        Sound.playSfx(Sound.accept);
                        break;
                    case "music":
                        g.cfg.musicSetting = (g.cfg.musicSetting + 1) % 4;
                        Sound.playSfx(Sound.accept);
                        // Music volume is reapplied at once; nothing shown here pushes the effects
                        // level anywhere.
                        Music.changeSongVolume();
                        break;
                    case "back":
                        g.backPressed = true;
                        break;
                    case "auth":
                        Sound.playSfx(Sound.accept);
                        Tools.openBrowser("http://incompetech.com");
                        break;
                }
            }

            base.Update(gameTime);
        }

        void renderOptions(TordeNoTime gameTime)
        {
            // n counts the placed volume rows. The credit row uses a fixed fourth slot at y=400,
            // leaving the slot at y=330 empty.
            int n = 0;
            const int height = 70;
            const int y0 = 190;

            MenuGfx.addBackButton("back", 10, 90);

            String txt = Lang.getText("sfxVolume") + ": ";
            switch (g.cfg.soundSetting)
            {
                case 0: txt += "OFF"; break;
                case 1: txt += "33%"; break;
                case 2: txt += "66%"; break;
                case 3: txt += "100%"; break;
            }
            Gui.OptionButton.drawExpandedButton("sfx", txt, g.guiWidth / 2, y0 + height * n++, 320, Color.White, Color.White);
            txt = Lang.getText("musicVolume") + ": ";
            switch (g.cfg.musicSetting)
            {
                case 0: txt += "OFF"; break;
                case 1: txt += "33%"; break;
                case 2: txt += "66%"; break;
                case 3: txt += "100%"; break;
            }
            Gui.OptionButton.drawExpandedButton("music", txt, g.guiWidth / 2, y0 + height * n++, 320, Color.White, Color.White);
            Gui.OptionButton.drawExpandedButton("auth", "MUSIC by Kevin MacLeod (incompetech.com)", g.guiWidth / 2, y0 + height * 3, 620, Color.White, Color.White);
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            GTools.drawMenuBase("Sound", 0);
            MenuGenerator.RtDraw();
            renderOptions(gt);
        }
    }
}
