/*
 * Builds per-sticker rectangles from a numbered atlas and prepares a textured, vertex-colored
 * BasicEffect with a QuadBatch sized 256 for drawing them. initialize needs g.tex.stickersTex
 * already assigned, because acquireData divides by that texture's size rather than by the tex
 * argument.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Snippets;

namespace TordeNo
{
    static class StickerManager
    {
        static TexturePack texturePack = null;
        public static RectangleF[] stickerArray;
        public static RectangleF[] stickerPos;
        public static QuadBatch batch;
        static BasicEffect effect;

        public static void initialize(GraphicsDevice gd, Texture2D tex, string fn)
        {
            texturePack = new TexturePack();
            texturePack.initialize(fn);

            acquireData();

            effect = new BasicEffect(gd);
            effect.VertexColorEnabled = true;
            effect.TextureEnabled = true;
            effect.Texture = tex;

            batch = new QuadBatch(effect, 256);
        }
        static void acquireData()
        {
            List<RectangleF> list = new List<RectangleF>();
            List<RectangleF> list2 = new List<RectangleF>();
            // Reads 00.png, 01.png and onward until the first name missing from the atlas, so a
            // gap in the numbering drops every later sticker.
            for (int i = 0; ; i++)
            {
                string originalFilename = string.Format("{0:00}.png", i);
                AtlasInfo info = texturePack.getAtlasInfoByName(originalFilename);
                if (info == null)
                    break;
                Rectangle r = info.rect;
                RectangleF f;
                // Atlas rectangle normalized to texture coordinates: X 64 in a 256-wide texture
                // gives x 0.25.
                f.x = (float)r.X / (float)g.tex.stickersTex.Width;
                f.y = (float)r.Y / (float)g.tex.stickersTex.Height;
                f.width = (float)r.Width / (float)g.tex.stickersTex.Width;
                f.height = (float)r.Height / (float)g.tex.stickersTex.Height;
                list.Add(f);

                // calculate normalized sub window
                RectangleF sourceCrop;
                sourceCrop.x = (float)info.originalRect.X / info.originalRect.Width;
                sourceCrop.y = (float)info.originalRect.Y / info.originalRect.Height;
                sourceCrop.width = (float)info.rect.Width / info.originalRect.Width;
                sourceCrop.height = (float)info.rect.Height / info.originalRect.Height;
                // Flips the crop vertically while keeping its height: y 0.1 with height 0.5
                // becomes y 0.4 (1 - 0.6) with height 0.5.
                float y1 = 1f - sourceCrop.y1;
                float y2 = 1f - sourceCrop.y2;
                sourceCrop.y = y2;
                sourceCrop.height = y1 - y2;

                list2.Add(sourceCrop);
            }
            // Entry i of stickerArray and of stickerPos describe the same sticker.
            stickerArray = list.ToArray();
            stickerPos = list2.ToArray();
        }
    }
}
