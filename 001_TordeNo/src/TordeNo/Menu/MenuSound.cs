/*
 * Sound settings screen with music and effect volume meters. Update passes g.cfg.musicLevel and
 * g.cfg.sfxLevel by reference to MenuGenerator.doThing with the bounds 0 to 3 and 0 to 7. The draw
 * helpers turn each level into a row of animated bars, a horizontal slider and an invisible button
 * that covers the whole row.
 */
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Networking;
using TordeNo.Gui;

namespace TordeNo.Menu
{
    class MenuSound : GenericMenu
    {
        public override void Initialize() {
        }

        public override void Update(TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                Sound.playSfx(Sound.back);
                g.backPressed = false;
                g.menuManager.back();
            }

            string retVal;
            if (MenuGenerator.RtUpdate(out retVal))
            {
                switch (retVal)
                {
                    case "music":
                        MenuGenerator.doThing(ref g.cfg.musicLevel, 0, 3);
                        Sound.playSfx(Sound.accept);
                        break;

                    case "sfx":
                        MenuGenerator.doThing(ref g.cfg.sfxLevel, 0, 7);
                        Sound.playSfx(Sound.accept);
                        break;

                    case "back":
                        // The click sound is played only when effects are not muted at level 0.
                        if (TordeNo.g.cfg.sfxLevel>0)
                        {
                            Sound.playSfx(Sound.back);
                        }

                        // The flag is handled at the start of the next Update, which plays the
                        // back sound again and pops the menu.
                        g.backPressed = true;
                        break;
                }
            }

            base.Update(gameTime);
        }

        void drawMusicBars(int x, int y, int bars)
        {
            for(int i=0;i<6;i++)
            {
                int width = 8;
                int height = 24;
                
                // Each of the 6 music bars draws a gray shadow shifted 2 pixels right and 1 down,
                // then the bar itself. Bar height is 16 minus the g.anim value, and the last
                // argument to g.anim is 33 at level 0 and 15 at level 3.
                GTools.drawOption(new Rectangle(x + i*width + 2, y-(height-8)/2+1, width - 3, height-8 - g.anim(50, i * 250, height-g.cfg.musicLevel*6 + 9)), 
                    new Rectangle(0, 0, 0, 0), MenuGfx.maskGray);
                
                // Bars with index below the level are red and the rest gray, e.g. level 2 turns
                // bars 0 and 1 red.
                GTools.drawOption(new Rectangle(x+i*width, y-(height-8)/2, width-1, height-8 - g.anim(50, i * 250, height-g.cfg.musicLevel*6 + 9)), 
                    new Rectangle(0, 0, 0, 0), i >= bars ? MenuGfx.maskGray : MenuGfx.maskRed);
            }

            int width2 = 24;
            // The slider covers the 48-pixel width of the six 8-pixel bars.
            GTools.sliderHorizontal(Rectangle.Empty, new Rectangle(x, y, 6*8, 24), width2, 0, g.cfg.musicLevel, 1, MenuGfx.maskGray);
        }

        void drawFxBars(int x, int y, int bars)
        {
            int width = 9;
            for (int i = 0; i < 8; i++)
            {
                // The 8 effect bars are 9 pixels wide, with the same shadow and bar pair. Height
                // is 17 minus g.anim, whose last argument grows with the level from 13 at 0 to 34
                // at 7.
                GTools.drawOption(new Rectangle(x + i*width + 2, y + 4-width, width - 3, 17 - g.anim(50, i * 250, 13 + g.cfg.sfxLevel*3) + 1), 
                    new Rectangle(0, 0, 0, 0), MenuGfx.maskGray);
                GTools.drawOption(new Rectangle(x + i*width, y + 4-width-1, width-1, 17 - g.anim(50, i * 250, 13 + g.cfg.sfxLevel*3)), 
                    new Rectangle(0, 0, 0, 0), i >= bars ? MenuGfx.maskGray : MenuGfx.maskRed);
            }
            int width2 = 8*9;
            // The slider rectangle spans 7 bar widths (63 pixels) while the width2 argument is 72.
            GTools.sliderHorizontal(Rectangle.Empty, new Rectangle(x, y, 7*width, width), width2, 0, g.cfg.sfxLevel, 1, MenuGfx.maskGray);
        }

        void renderOptions(TordeNoTime gameTime)
        {
            g.defaultFont.print(g.spriteBatch, (float)g.guiWidth/2, 190, Lang.getText("Music"), PrintFlags.Middle | PrintFlags.Centered);
            drawMusicBars((int)g.guiWidth/2 - 28, 230, TordeNo.g.cfg.musicLevel);
            // The tap area is half the screen wide and 56 pixels tall, so tapping anywhere in that
            // band counts as pressing "music".
            TordeNo.Gui.InvisibleButton.place("music", new Rectangle(g.guiWidth/4, 220, g.guiWidth/2, 56));

            g.defaultFont.print(g.spriteBatch, (float)g.guiWidth/2, 290, Lang.getText("Sound FX"), PrintFlags.Middle|PrintFlags.Centered);
            drawFxBars((int)g.guiWidth/2 - 38, 330, TordeNo.g.cfg.sfxLevel);
            TordeNo.Gui.InvisibleButton.place("sfx", new Rectangle(g.guiWidth/4, 320, g.guiWidth/2, 56));

            MenuGfx.addBackButton("back");
        }


        public override void Draw(TordeNoTime gt) {
            MenuMain.drawBackground();
            GTools.drawMenuBase("sound");

            MenuGenerator.RtDraw();
            renderOptions(gt);
        }
    }
}
