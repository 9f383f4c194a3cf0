/*
 * Holds source rectangles for menu and HUD sprites packed into one atlas, plus small helpers that
 * draw them from g.img.menuTexture through g.spriteBatch. initialize loads a TexturePack from the
 * given file name and copies each named sprite's rectangle into a static field. The draw helpers
 * are valid only after that, and only inside an active SpriteBatch Begin/End pair. Most icon
 * helpers center the sprite horizontally on x with y as its top. addBackButton also registers a
 * matching touch area, and drawGenericMessageBox stretches a sprite as a frame with fixed 32-pixel
 * corners.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;
using System;

namespace TordeNo
{
    static class MenuGfx
    {

        /// <summary>
        /// Null until initialize runs; isAvailable reports exactly this.
        /// </summary>
        static TexturePack texturePack;
        /// <summary>
        /// Five button rectangles, filled from the names btn1.png to btn5.png.
        /// </summary>
        static Rectangle[] menuBtn;
        static Rectangle backBtn;
        static public Rectangle googlePlay;
        static Rectangle email;
        static Rectangle config;
        static Rectangle messageBox;
        /// <summary>
        /// Six slots, filled in a fixed order by acquireData.
        /// </summary>
        public static Rectangle[] weapon = new Rectangle[6];
        static Rectangle earthIcon;
        static Rectangle disconnectedIcon;
        public static Rectangle bulletIcon1;
        public static Rectangle bulletIcon2;
        public static Rectangle bulletIcon3;
        public static Rectangle batteryIcon;
        public static Rectangle cashIcon;
        public static Rectangle coinIcon;
        public static Rectangle armorIcon;
        public static Rectangle heartIcon;
        public static Rectangle woodenTopRight;
        public static Rectangle mapPointer;
        public static Rectangle mainHolder;
        public static Rectangle subHolder2;
        public static Rectangle selectedWeapon1;
        public static Rectangle selectedWeapon2;
        public static Rectangle selectedWeapon3;
        public static Rectangle mapIcon;
        public static Rectangle optionHolder;
        public static Rectangle optionHolderGray;
        public static Rectangle virtualPad;
        public static Rectangle virtualPadBall;
        public static Rectangle menuBackground;
        public static Rectangle noAdsIcon;
        public static Rectangle pinIcon;
        public static Rectangle hand1;
        public static Rectangle hand2;
        public static Rectangle vhand1;
        public static Rectangle vhand2;
        public static Rectangle actionFireRectangle;
        public static Rectangle star;
        public static Rectangle thankYou;
        public static Rectangle container;
        //---------------
        public static Rectangle walkBtn;
        public static Rectangle stopSignBtn;
        public static Rectangle openDoorBtn;
        public static Rectangle pickItemsBtn;
        public static Rectangle walkBackBtn;
        public static Rectangle shootBtn;
        public static Rectangle androidGooglePlayServices, androidLeaderboards, androidAchievements, share;

        //-------------
        public static void initialize(string fn)
        {
            // Calling this again replaces the pack and rereads every rectangle.
            texturePack = new TexturePack();
            texturePack.initialize(fn);
            acquireData();
        }

        public static bool isAvailable()
        {
            return (texturePack != null);
        }

        /// <summary>
        /// Looks up each sprite by its stored name. What a missing name yields is decided by
        /// TexturePack.getSpriteRectangleByName.
        /// </summary>
        static void acquireData()
        {
            menuBtn = new Rectangle[5];
            // n + 1 makes the names run from btn1.png to btn5.png.
            for (int n = 0; n < menuBtn.Length; n++)
                menuBtn[n] = texturePack.getSpriteRectangleByName(String.Format("btn{0}.png", n + 1));

            backBtn = texturePack.getSpriteRectangleByName("backButton.png");
            googlePlay = texturePack.getSpriteRectangleByName("googlePlayGames.png");
            email = texturePack.getSpriteRectangleByName("email.png");
            config = texturePack.getSpriteRectangleByName("config.png");
            earthIcon = texturePack.getSpriteRectangleByName("earthIcon.png");
            disconnectedIcon = texturePack.getSpriteRectangleByName("disconnected.png");
            messageBox = texturePack.getSpriteRectangleByName("messageBox.png");
            bulletIcon1 = texturePack.getSpriteRectangleByName("bulletIcon.png");
            bulletIcon2 = texturePack.getSpriteRectangleByName("bulletIcon2.png");
            bulletIcon3 = texturePack.getSpriteRectangleByName("bulletIcon3.png");
            batteryIcon = texturePack.getSpriteRectangleByName("batteryIcon.png");
            cashIcon = texturePack.getSpriteRectangleByName("cashIcon.png");
            coinIcon = texturePack.getSpriteRectangleByName("coins.png");
            armorIcon = texturePack.getSpriteRectangleByName("armorIcon.png");
            heartIcon = texturePack.getSpriteRectangleByName("heartIcon.png");
            woodenTopRight = texturePack.getSpriteRectangleByName("woodenTopRight.png");
            mapPointer = texturePack.getSpriteRectangleByName("mapPointer.png");
            weapon[0] = texturePack.getSpriteRectangleByName("axe.png");
            weapon[1] = texturePack.getSpriteRectangleByName("pistola.png");
            weapon[2] = texturePack.getSpriteRectangleByName("escopeta.png");
            weapon[3] = texturePack.getSpriteRectangleByName("metralleta.png");
            weapon[4] = texturePack.getSpriteRectangleByName("missileLauncher.png");
            weapon[5] = texturePack.getSpriteRectangleByName("plasma.png");
            mainHolder = texturePack.getSpriteRectangleByName("mainHolder.png");
            menuBackground = texturePack.getSpriteRectangleByName("background2.png");
            subHolder2 = texturePack.getSpriteRectangleByName("subholder2.png");
            optionHolder = texturePack.getSpriteRectangleByName("optionHolder2.png");
            optionHolderGray = texturePack.getSpriteRectangleByName("grayOptionHolder.png");
            selectedWeapon1 = texturePack.getSpriteRectangleByName("selectedWeapon1.png");
            selectedWeapon2 = texturePack.getSpriteRectangleByName("selectedWeapon2.png");
            selectedWeapon3 = texturePack.getSpriteRectangleByName("selectedWeapon3.png");
            mapIcon = texturePack.getSpriteRectangleByName("mapIcon.png");
            noAdsIcon = texturePack.getSpriteRectangleByName("noAds.png");
            pinIcon = texturePack.getSpriteRectangleByName("pin.png");
            virtualPad = texturePack.getSpriteRectangleByName("virtualPad.png");
            virtualPadBall = texturePack.getSpriteRectangleByName("virtualPadBall.png");
            actionFireRectangle = texturePack.getSpriteRectangleByName("actionFire.png");
            star = texturePack.getSpriteRectangleByName("star.png");
            thankYou = texturePack.getSpriteRectangleByName("thankYou.png");
            hand1 = texturePack.getSpriteRectangleByName("phand1.png");
            hand2 = texturePack.getSpriteRectangleByName("phand2.png");
            vhand1 = texturePack.getSpriteRectangleByName("vphand1.png");
            vhand2 = texturePack.getSpriteRectangleByName("vphand2.png");
            container = texturePack.getSpriteRectangleByName("container.psd");
            //------
            walkBtn = texturePack.getSpriteRectangleByName("walkButton.png");
            stopSignBtn = texturePack.getSpriteRectangleByName("stopSignButton.png");
            openDoorBtn = texturePack.getSpriteRectangleByName("openDoorButton.png");
            pickItemsBtn = texturePack.getSpriteRectangleByName("pickItemsButton.png");
            walkBackBtn = texturePack.getSpriteRectangleByName("walkBackButton.png");
            shootBtn = texturePack.getSpriteRectangleByName("shootButton.png");
            androidGooglePlayServices = texturePack.getSpriteRectangleByName("androidGooglePlayServices.png");
            androidLeaderboards = texturePack.getSpriteRectangleByName("androidLeaderboards.png");
            androidAchievements = texturePack.getSpriteRectangleByName("androidAchievements.png");
            share = texturePack.getSpriteRectangleByName("share.png");

        }

        /// <summary>
        /// Draws any atlas rectangle with its top-left corner at (x, y), scaled uniformly and
        /// unrotated. Unlike the icon helpers, it does not center.
        /// </summary>
        public static void renderGeneric(SpriteBatch batch, Rectangle src, float x, float y, float scale)
        {
            batch.Draw(g.img.menuTexture, new Vector2(x, y), src, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Subtracting half the width centers the icon on x; y stays the top edge.
        /// </summary>
        public static void drawEarthIcon(int x, int y)
        {
            x -= earthIcon.Width / 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), earthIcon, Color.White);
        }

        public static void drawDisconnectedIcon(int x, int y)
        {
            x -= disconnectedIcon.Width / 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), disconnectedIcon, Color.White);
        }

        /// <summary>
        /// nIcon 0 selects hand1; any other value selects hand2 and raises it by 7 pixels. Either
        /// way the sprite is centered on x.
        /// </summary>
        public static void drawHandIcon(int x, int y, int nIcon)
        {
            Rectangle rect = hand1;
            if (nIcon != 0)
            {
                rect = hand2;
                y -= 7;
            }
            x -= rect.Width / 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), rect, Color.White);
        }

        /// <summary>
        /// Same selection, offset and centering as drawHandIcon, but using the vhand sprites.
        /// </summary>
        public static void drawVHandIcon(int x, int y, int nIcon)
        {
            Rectangle rect = vhand1;
            if (nIcon != 0)
            {
                rect = vhand2;
                y -= 7;
            }
            x -= rect.Width / 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), rect, Color.White);
        }


        public static void drawEmailIcon(int x, int y)
        {
            x -= email.Width / 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), email, Color.White);
        }

        public static void drawConfigIcon(int x, int y)
        {
            x -= config.Width / 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), config, Color.White);
        }

        /// <summary>
        /// Draws the back sprite at its native size with its top-left corner at (x, y), by default
        /// (10, 90). It places an invisible button of the same size at the same spot under menuID,
        /// so the graphic and its touch area stay aligned.
        /// </summary>
        public static void addBackButton(string menuID, int x = 10, int y = 90)
        {
            Rectangle src = backBtn;
            Rectangle dst = src;
            dst.X = x;
            dst.Y = y;
            g.spriteBatch.Draw(g.img.menuTexture, dst, src, Color.White);

            TordeNo.Gui.InvisibleButton.place(menuID, x, y, src.Width, src.Height, false);
        }

        public static void drawButton(int x, int y, int width, int height, int color)
        {

        }

        /// <summary>
        /// Nine-slice drawing: the four 32x32 corners are copied unscaled, the four edges stretch
        /// along one axis, and the center stretches both ways, so the border looks the same at any
        /// size. For a 200x120 target at (0,0), the corners land at (0,0), (168,0), (0,88) and
        /// (168,88), and the center is 136x56 at (32,32). Both rectangles need to be at least 64
        /// wide and tall; below that the edge and center sizes turn negative.
        /// </summary>
        static void drawGenericMessageBox(Rectangle dstRect, Rectangle srcRect, Color col)
        {
            Rectangle src = srcRect;
            Rectangle dstSrc = src;
            // Top-left corner.
            dstSrc.Width = dstSrc.Height = 32;

            Rectangle dst = dstRect;
            dst.Width = dst.Height = 32;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;

            // Top-right corner: shifted to the last 32 columns of both rectangles.
            dstSrc.X = dstSrc.X + dstSrc.Width - 32;
            dstSrc.Width = dstSrc.Height = 32;


            dst = dstRect;
            dst.X = dst.X + dst.Width - 32;
            dst.Width = dst.Height = 32;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;

            // Bottom-left corner.
            dstSrc.Y = dstSrc.Y + dstSrc.Height - 32;
            dstSrc.Width = dstSrc.Height = 32;

            dst = dstRect;
            dst.Y = dst.Y + dst.Height - 32;
            dst.Width = dst.Height = 32;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;

            // Bottom-right corner.
            dstSrc.X = dstSrc.X + dstSrc.Width - 32;
            dstSrc.Y = dstSrc.Y + dstSrc.Height - 32;
            dstSrc.Width = dstSrc.Height = 32;

            dst = dstRect;
            dst.X = dst.X + dst.Width - 32;
            dst.Y = dst.Y + dst.Height - 32;
            dst.Width = dst.Height =32;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);


            dstSrc = src;
            
            // Left edge: 32 wide, covering the height between the two left corners.
            dstSrc.Y += 32;
            dstSrc.Width = 32;
            dstSrc.Height -= 64;

            dst = dstRect;
             dst.Y += 32;
            dst.Width = 32;
            dst.Height -= 64;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;
            // Right edge.
            dstSrc.X += dstSrc.Width - 32;

            dstSrc.Y += 32;
            dstSrc.Width = 32;
            dstSrc.Height -= 64;

            dst = dstRect;
            dst.X += dst.Width - 32;

            dst.Y += 32;
            dst.Width = 32;
            dst.Height -= 64;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;
            // Top edge: 32 high, covering the width between the two top corners.
            dstSrc.X += 32;

            dstSrc.Width -= 64;
            dstSrc.Height = 32;

            dst = dstRect;

            dst.X += 32;

            dst.Width -= 64;
            dst.Height = 32;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;
            // Bottom edge.
            dstSrc.X += 32;
            dstSrc.Y += dstSrc.Height - 32;
            dstSrc.Width -= 64;
            dstSrc.Height = 32;

            dst = dstRect;

            dst.X += 32;
            dst.Y += dst.Height - 32;
            dst.Width -= 64;
            dst.Height = 32;

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

            dstSrc = src;
            // Center: everything inside the 32-pixel border, stretched in both directions.
            dstSrc.X += 32;
            dstSrc.Y += 32;
            dstSrc.Width -= 64;
            dstSrc.Height -= 64;

            dst = dstRect;

            dst.X += 32;
            dst.Y += 32;
            dst.Width -= 64;
            dst.Height -= 64;

    

            g.spriteBatch.Draw(g.img.menuTexture, dst, dstSrc, col);

        }

        /// <summary>
        /// Maps each ammo type to its icon; escopeta ammo uses bulletIcon3 and missiles use
        /// bulletIcon2. Any other type gets an empty Rectangle.
        /// </summary>
        public static Rectangle getBulletIcon(AmmoType type)
        {
            switch (type)
            {
                case AmmoType.NormalBullet:
                    return (bulletIcon1);

                case AmmoType.EscopetaBullet:
                    return (bulletIcon3);

                case AmmoType.MissileBullet:
                    return (bulletIcon2);

                case AmmoType.CellBullet:
                    return (batteryIcon);
            }
            return (new Rectangle());
        }


    }
}
