/*
 * Draws an overview map of a 64-by-64 cell grid and records which cells the player has revealed.
 * rayThrowerUpdate sweeps one ray per call around the player, steps along it and marks cells in a
 * VisibleMapData bitset kept on g.partida. render reads that bitset, paints each revealed cell as
 * a colored square and adds a blinking pointer for the player. update pans and zooms from drag and
 * pinch gestures, sharing mapCenterPosition and mapScale with render and reading onePixelSize,
 * which render computes from its transform. initPosition sets the center and a starting zoom; if
 * mapScale is still zero, render instead centers on the player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Snippets;
using System;
using System.Linq;

namespace TordeNo
{
    static class GameMap
    {
        /// <summary>
        /// Size in map units of one grid cell. World coordinates are multiplied by it before the
        /// view matrix scales them, so cell (3,2) becomes a 100x100 rectangle at (300,200).
        /// </summary>
        static int mapRelSize = 100;
        static Vector2 mapCenterPosition;
        /// <summary>
        /// Sonar sweep angle in degrees, advanced by 8 on each rayThrowerUpdate call, so 45 calls
        /// complete one full turn.
        /// </summary>
        static float sonarAngle = 0;
        public static float mapScale;
        /// <summary>
        /// On-screen width of one map unit, refreshed by render and used by update to turn drag
        /// deltas into world units. It stays 0 until render has run once.
        /// </summary>
        static float onePixelSize;
        /// <summary>
        /// Finger distance from the previous pinch sample; only its comparison with the new
        /// distance matters.
        /// </summary>
        static float lastPinchDistance = 0.0f;

        /// <summary>
        /// Converts a world-space rectangle into map units by scaling each field by mapRelSize and
        /// truncating to int.
        /// </summary>
        static void drawRectangle(RectangleF rf, Color col)
        {
            Rectangle rect = new Rectangle((int)(rf.x * mapRelSize), (int)(rf.y * mapRelSize),
                (int)(rf.width * mapRelSize), (int)(rf.height * mapRelSize));
            RectangleDrawer.draw(g.spriteBatch, rect, col);
        }

        /// <summary>
        /// Casts one ray per call from the player in the current sonar direction and marks every
        /// cell sampled along it, up to the first wall, as visible.
        /// </summary>
        public static void rayThrowerUpdate()
        {

            // Step length in cells along the ray. A 5-cell ray gives (int)(5/0.25)+1 = 21 samples,
            // so the last sample lands just past the hit point and can mark the wall cell itself.
            float iterationVariant = 0.25f;

            // Created lazily so the sweep works even before render has run.
            if (g.partida.visibilityData == null)
            {
                g.partida.visibilityData = new VisibleMapData();
            }

            // define su direccion
            try
            {
                // The angle advances before any ray work, so an exception swallowed by the catch
                // below still moves the sweep on to the next direction next frame.
                sonarAngle += 8;
                if (sonarAngle > 360)
                    sonarAngle -= 360;

                // Sin feeds X and Cos feeds Y, so angle 0 points along +Y. The vector is unit
                // length, so each step moves exactly iterationVariant.
                Vector2 v2 = new Vector2((float)Math.Sin(MathHelper.ToRadians(sonarAngle)), (float)Math.Cos(MathHelper.ToRadians(sonarAngle)));
                Vector2 currentPoint = g.player.position;
                object obj;

                Vector2 hit = RayCast.throwRay(g.player.position, v2, out obj, RayCastFlags.WallsOnly, null, -1.0f);

                int iterations = (int)((g.player.position - hit).Length() / iterationVariant) + 1;
                for (int n = 0; n < iterations; n++)
                {
                    currentPoint += v2 * iterationVariant;

                    // Sample positions are truncated to integer cells, and only cells for which
                    // getCellAt returns non-null are marked. setVisible ignores coordinates
                    // outside the grid.
                    if (g.level.getCellAt((int)currentPoint.X, (int)currentPoint.Y) != null)
                        g.partida.visibilityData.setVisible((int)currentPoint.X, (int)currentPoint.Y);
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Secret cells stay black unless g.partida.showSecrets is set; then they blink red for the
        /// first 1000 ms of every 2000 ms. Door cells are colored by lock type. Everything else,
        /// including a door type not listed, is black.
        /// </summary>
        static Color getTransparentCellColor(Cell cell)
        {
            if(cell.secretCell)
            {
                bool alwaysShow = g.partida.showSecrets;
                if (alwaysShow && g.tordeNoTime.totalMilis % 2000 < 1000)
                    return Color.Red;

                return Color.Black;
            }

            var door = cell.relatedObject as DoorObject;
            if(door!=null)
            {
                switch(door.doorType)
                {
                    case DoorType.Unlocked:
                        return Color.White;

                    case DoorType.LockedBySwitch:
                        return Color.Green;

                    case DoorType.LockedByYellowKey:
                        return Color.Yellow;

                    case DoorType.LockedByRedKey:
                        return Color.Red;

                    case DoorType.LockedByBlueKey:
                        return Color.Blue;
                }
            }
            return Color.Black;
        }

        /// <summary>
        /// Applies this frame's gestures, then clamps mapScale to [0.1, 0.25] so zoom never leaves
        /// that range, whatever the pinch did.
        /// </summary>
        public static void update()
        {
            foreach (GestureSample gs in GestureManager.gestureList)
            {
                // The center moves against the drag so the map content follows the finger. The
                // delta is divided by the on-screen size of one cell, onePixelSize * mapRelSize.
                if (gs.GestureType == GestureType.FreeDrag)
                    mapCenterPosition -= gs.Delta / (onePixelSize * mapRelSize) * (float)g.screenWidth / (float)g.guiWidth;

                if (gs.GestureType == GestureType.Pinch)
                {
                    var distance = Vector2.Distance(gs.Position, gs.Position2);
                    // Each pinch sample zooms by 1%, in or out, depending only on whether the
                    // fingers moved apart or together; for example 0.15 becomes about 0.1515. An
                    // equal distance leaves the scale unchanged.
                    if (distance > lastPinchDistance)
                        mapScale /= 0.99f;
                    else if (distance < lastPinchDistance)
                        mapScale *= 0.99f;
                    // Kept across gestures, so the first sample of a new pinch is compared with
                    // the last distance of the previous one.
                    lastPinchDistance = distance;
                }
            }

            if (mapScale > 0.25f)
                mapScale = 0.25f;

            if (mapScale < 0.1f)
                mapScale = 0.1f;
        }


        /// <summary>
        /// Setting a non-zero mapScale here stops render from recentering on the player on its
        /// first call.
        /// </summary>
        public static void initPosition(Vector2 pos)
        {
            mapCenterPosition = pos;
            mapScale = 0.15f;
        }

        /// <summary>
        /// Draws the pointer sprite at the player's position in map units, centered on the sprite
        /// and scaled 4x. Atan2 gives the facing angle from +X, and adding pi/2 turns an
        /// upward-pointing sprite to match. It relies on a SpriteBatch already begun with the map
        /// matrix, as render does.
        /// </summary>
        public static void drawPlayer()
        {
            float mapPlayerScale = 4;
            float rotation = (float)(Math.Atan2(g.player.direction.Y, g.player.direction.X) + Math.PI / 2);
            Texture2D tex = g.img.menuTexture;
            Vector2 pos = new Vector2((float)(MenuGfx.mapPointer.Width/2), (float)(MenuGfx.mapPointer.Height/2));
            g.spriteBatch.Draw(tex, g.player.position * mapRelSize, MenuGfx.mapPointer, Color.White, rotation, pos, mapPlayerScale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws a yellow rectangle over the game-position area of each non-null enemy whose hp is
        /// above 0.
        /// </summary>
        static void renderEnemies()
        {
            for (int n=0;n<g.level.enemyList.Count();n++)
            {
                var enemy = g.level.enemyList[n];
                if(enemy!=null)
                  if(enemy.hp>0)
                    drawRectangle(enemy.getGamePosition(), Color.Yellow);
              
            }
        }

        /// <summary>
        /// Narrows the viewport below a top strip, builds the map transform, draws every revealed
        /// cell and the blinking player pointer, then restores the viewport.
        /// </summary>
        public static void render()
        {
            if (g.partida.visibilityData == null)
            {
                g.partida.visibilityData = new VisibleMapData();
            }

            // A zero scale means initPosition has not run, so the map starts at default zoom on
            // the player.
            if (mapScale == 0.0f)
            {
                mapScale = 0.15f;
                mapCenterPosition = g.player.position;
            }

            // Viewport is a struct: viewPort keeps the original for restoring at the end, while vp
            // is the copy that gets narrowed.
            var viewPort = g.GraphicsDevice.Viewport;
            var vp = g.GraphicsDevice.Viewport;

            // Reserves a top strip of 80 GUI units converted to screen pixels; with guiHeight 480
            // and screenHeight 960 that is 160 pixels.
            int tellerHeight = 80 * g.screenHeight / g.guiHeight;
            vp.Y = tellerHeight;
            vp.Height -= tellerHeight;

            g.GraphicsDevice.Viewport = vp;

            // Order matters: scale map units by mapScale, shift the scaled map center to the
            // origin, move the origin to the middle of the GUI area, then scale GUI units to
            // screen pixels. A point at mapCenterPosition * mapRelSize therefore lands at the
            // viewport center.
            Matrix matrix = Matrix.Identity;
            matrix *= Matrix.CreateScale(mapScale);
            matrix *= Matrix.CreateTranslation(new Vector3(-mapCenterPosition.X * mapRelSize * mapScale, -mapCenterPosition.Y * mapRelSize * mapScale, 0));
            matrix *= Matrix.CreateTranslation(new Vector3(g.guiWidth / 2, g.guiHeight / 2, 0));
            matrix *= Matrix.CreateScale(new Vector3((float)g.screenWidth / (float)g.guiWidth, (float)g.screenHeight / (float)g.guiHeight, 1));

            g.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone, null,
                matrix);

            // Measures how far one map unit moves on screen: mapScale times screenWidth/guiWidth.
            // With scale 0.15, screen 1920 and GUI 960 this gives 0.3.
            Vector3 zeroPos = Vector3.Transform(new Vector3(0,0,0), matrix);
            Vector3 onePixelPos = Vector3.Transform(new Vector3(1, 0, 0), matrix);
            onePixelSize = Math.Abs(zeroPos.X - onePixelPos.X);

            // The fixed 64x64 bounds match VisibleMapData's default size; unrevealed cells are
            // skipped entirely.
            for (int y = 0; y < 64; y++)
                for (int x = 0; x < 64; x++)
                {
                    if (g.partida.visibilityData.isVisible(x, y))
                    {
                        Color col = Color.Black;
                        var rect = new Rectangle(x * mapRelSize, y * mapRelSize, mapRelSize, mapRelSize);

                        var cell = g.level.getCellAt(x, y);
                        // Missing cells and cells with wallIndex -1 are dark blue and walls stay
                        // black. The next test overrides both for transparent cells with a
                        // positive wallAlpha.
                        if (cell == null || cell.wallIndex==-1)
                            col = Color.DarkBlue;

                        if ((cell!=null) && cell.transparentCell && cell.wallAlpha>0)
                            col = getTransparentCellColor(cell);

                        RectangleDrawer.draw(g.spriteBatch, rect, col);                      
                    }
                }

           

            // The pointer blinks: it is drawn only during the first 500 ms of each second.
            if (g.tordeNoTime.totalMilis % 1000 < 500)
                drawPlayer();

            g.spriteBatch.End();
            g.GraphicsDevice.Viewport = viewPort;
        }
    }

    /// <summary>
    /// Stores one bit per cell for a width-by-height grid, packed row by row with 8 cells per byte;
    /// 64x64 needs 512 bytes. Bits are only ever set, never cleared.
    /// </summary>
    public class VisibleMapData
    {
        public byte[] bitData;
        public int width = 64;
        public int height = 64;

        public VisibleMapData()
        {
            createBitData();
        }

        /// <summary>
        /// Uses width and height as they stand at construction time.
        /// </summary>
        void createBitData()
        {
            bitData = new byte[width * height / 8];
        }

        /// <summary>
        /// Returns false for a null array or coordinates outside the grid, so callers may pass any
        /// cell position.
        /// </summary>
        public bool isVisible(int x, int y)
        {
            if (bitData == null)
                return false;

            if (x < 0 || y < 0 || x >= width || y >= height)
                return false;

            // x & 7 selects the bit, x >> 3 selects the byte in the row, and width >> 3 is the
            // number of bytes per row. Cell (13,2) maps to bit 5 of byte 1 + 2*8 = 17.
            int bitPos = x & (8 - 1);
            int pos = (x >> 3) + y * (width >> 3);
            int value = bitData[pos];

            value = value >> bitPos;
            value = value & 1;

            return (value != 0);
        }

        /// <summary>
        /// The bit is ORed in, so repeated calls are harmless; out-of-range coordinates are
        /// ignored.
        /// </summary>
        public void setVisible(int x, int y)
        {
            if (bitData == null) return;

            if (x < 0 || y < 0 || x >= width || y >= height)
                return;
            int bitPos = x & (8 - 1);
            int pos = (x >> 3) + y * (width >> 3);
            int value = 1 << bitPos;

            bitData[pos] |= (byte)value;
        }
    }
}
