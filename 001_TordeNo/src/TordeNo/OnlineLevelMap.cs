using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    /// <summary>
    /// Holds which levels are enabled for another player
    /// </summary>
    class OnlineLevelMap
    {
        /// <summary>
        /// Level index whose bitfield is being kept
        /// </summary>
        public int baseLevel;
        /// <summary>
        /// Brick set being kept
        /// </summary>
        public BrickContainer levelBricks;
        /// <summary>
        /// One bit per brick, with 1 meaning that the brick exists and 0 for the brick being missing/indestructible/whatever
        /// </summary>
        public byte[] bitfield { get; private set; }

        /// <summary>
        /// Loads a new level of bricks, clearing the previous bitfield
        /// </summary>
        public void loadLevel(int nLevel)
        {
            // baseLevel is set first so the level check in buildBitfield passes and does not call
            // loadLevel again.
            baseLevel = nLevel;
            levelBricks = Level.loadLevel(nLevel);
            buildBitfield(baseLevel, levelBricks);
        }

        /// <summary>
        /// Sets a new state to the bitfield
        /// </summary>
        public void setBitfield(int level, byte[] newBitfield)
        {
            // Switching level rebuilds the bitfield, so the length check below compares against
            // the new level's brick count.
            if (level != baseLevel)
                loadLevel(level);
            // A bitfield of the wrong size is ignored and the current one is kept.
            if (bitfield.Length != newBitfield.Length)
                return;
            // Stores the caller's array itself, so later changes to it by the caller show up here.
            bitfield = newBitfield;
        }
        
        /// <summary>
        /// Builds the bitfield for that specific level and brick set
        /// </summary>        
        public void buildBitfield(int currentLevel, BrickContainer bricks)
        {
            if (currentLevel != baseLevel)
            {
                loadLevel(currentLevel);
                return;
            }

            // Rounds up to whole bytes, e.g. 13 bricks need 2 bytes.
            int numBytes = (bricks.initialBrickCount + 7) / 8;
            if (bitfield == null || bitfield.Length != numBytes)
                bitfield = new byte[numBytes];            
            for (int i = 0; i < numBytes; i++)
                bitfield[i] = 0;
            for(int i=0; i<bricks.brickList.Count; i++)
            {
                int index = bricks.brickList[i].id;
                // Bit position comes from the brick id, e.g. id 10 sets bit 2 of byte 1. Ids must
                // be below initialBrickCount.
                int val = 1 << (index % 8);
                bitfield[index / 8] |= (byte)val;
            }
        }

        /// <summary>
        /// Renders the level bitfield to a RenderTarget2D
        /// </summary>
        public void render(RenderTarget2D rt2d)
        {
            if (bitfield == null)
                return;
            
            // Bound targets are saved and restored afterwards so the caller's render setup is left
            // unchanged.
            RenderTargetBinding[] renderArray = g.GraphicsDevice.GetRenderTargets();
            g.GraphicsDevice.SetRenderTarget(rt2d);
            g.GraphicsDevice.Clear(Color.Transparent);

            g.spriteBatch.Begin();
            for(int i=0; i<levelBricks.initialBrickCount; i++)
            {
                //check the bitfield for that particular bit
                if ((bitfield[i/8] & (1 << (i%8))) == 0)
                    continue;

                // Bit i is looked up as brickList[i], so this assumes the list still holds
                // initialBrickCount bricks in id order.
                var b = levelBricks.brickList[i];
                // Each 20x12 brick cell maps to a 4x2 pixel cell, e.g. an x offset of 40 gives px
                // 8.
                int px = (b.x - g.ingameX1) / 20 * 4;
                int py = (b.y - g.ingameY1) / 12 * 2;
                Rectangle rt = new Rectangle(px, py, 4, 2);
                Color col = b.getBrickColor();
                RectangleDrawer.draw(g.spriteBatch, rt, col);
            }
            g.spriteBatch.End();
            g.GraphicsDevice.SetRenderTargets(renderArray);
        }
    }
}
