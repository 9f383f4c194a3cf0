/*
 * Draws a line by stretching a texture from start to end: the rotation comes from Atan2, the
 * origin sits at the middle of the texture's left edge, and the X scale equals the segment length,
 * so a one-pixel-wide texture spans the exact distance. The color defaults to white.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace TordeNo
{
    static class LineRenderer
    {
        public static void DrawLine(SpriteBatch spriteBatch, Texture2D texture, Vector2 start, Vector2 end, Color? col = null)
        {
            spriteBatch.Draw(texture,
                            start,
                            null,
                            col ?? Color.White,
                            (float)Math.Atan2(end.Y - start.Y, end.X - start.X),
                            new Vector2(0, texture.Height / 2f),
                            new Vector2(Vector2.Distance(start, end), 1),
                            SpriteEffects.None,
                            0);
        }
    }
}
