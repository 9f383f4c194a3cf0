/*
 * Lets the player type a name on an on-screen keyboard and store it as the player name. Initialize
 * sets up the shared VirtualKeyboard and routes its key presses to myCallbackFunction, which edits
 * currentName. Update drives both the keyboard and the OK and CANCEL buttons. Either the
 * keyboard's "rt" key or OK ends in efectuaCanviNom, which saves the name and closes the menu.
 */
using System;
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using TordeNo.Gui;
using TordeNo.Networking;
using TordeNo.Menu;

namespace TordeNo.Menu
{
	class MenuEnterName : GenericMenu
	{
        string currentName;

        public override void Initialize()
        {
            // The static layout fields are set before VirtualKeyboard.initialize is called, so the
            // keyboard is built with these key sizes and this start row.
            VirtualKeyboard.backColor = new Color(0, 0, 0, 192);
            VirtualKeyboard.keyWidth = 39;
            VirtualKeyboard.keyHeight = 49;
            VirtualKeyboard.keyboardStartY = 270;

            VirtualKeyboard.initialize();
            VirtualKeyboard.keyboardCallback = myCallbackFunction;
            
            currentName = g.cfg.playerName;
            // A name that counts as unset is shown as an empty field, so the player types from
            // scratch instead of erasing it.
            if (Tools.isUnsetPlayerName(currentName))
            {
                currentName = "";
            }
        }

        void myCallbackFunction(KeyboardKey key)
        {
            // One-character keys are typed text and are dropped once the name reaches 12
            // characters; longer keys are control keys, told apart by key.text.
            if (key.ch.Length == 1)
            {
                if (currentName.Length < 12)
                {
                    currentName += key.ch;
                }
            }
            else
            {
                switch (key.text)
                {
                    case "bs":
                        if (currentName.Length > 0)
                        {
                            currentName = currentName.Substring(0, currentName.Length - 1);
                        }
                        break;

                    case "rt":
                        efectuaCanviNom();
                        break;
                }
            }
        }

        void efectuaCanviNom()
        {
            // An empty or whitespace-only name is not saved, but the menu still closes, so in that
            // case OK behaves like cancel.
            if (!String.IsNullOrWhiteSpace(currentName))
            {
                g.cfg.playerName = currentName;
                NetSend.setOnlinePlayerName(currentName);
            }

            Sound.playSfx(Sound.keyTap);
            g.menuManager.back();
        }

        public override void Update(TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
            }

            VirtualKeyboard.update();

            string retVal;
            if (MenuGenerator.RtUpdate(out retVal))
            {
                switch (retVal)
                {
                    case "ok":
                        efectuaCanviNom();
                        break;

                    case "cancel":
                        g.backPressed = true;
                        break;
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(TordeNoTime gt) {
            MenuMain.drawBackground();
            GTools.drawMenuBase("options");

            // The width is measured before the cursor is appended, so the name stays centred and
            // does not shift when the cursor blinks.
            float nameWidth = g.menuFont.getTextWidth(currentName, PrintFlags.None);
            string shownName = currentName;
            // The cursor shows only in the second half of each second, e.g. at 1700 ms (remainder
            // 700) but not at 2300 ms (remainder 300).
            if (gt.totalMilis % 1000 > 500)
            {
                shownName += "_";
            }

            RectangleDrawer.draw(g.spriteBatch, new Rectangle(0, 100, g.guiWidth, 84), Color.Black, -1f);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 120, "ENTER YOUR NAME:", PrintFlags.Centered);
            g.menuFont.print(g.spriteBatch, g.guiWidth / 2 - nameWidth / 2, 140, shownName);
            MenuGenerator.RtDraw();
            OptionButton.drawButton("ok", " OK ", g.guiWidth / 4, 198);
            OptionButton.drawButton("cancel", "CANCEL", g.guiWidth / 4 * 3, 198);
            VirtualKeyboard.draw();
        }
    }

}
