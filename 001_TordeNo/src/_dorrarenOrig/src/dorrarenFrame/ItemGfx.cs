/*
 * Reads an item sprite atlas description and caches the source rectangle of each named sprite in a
 * static field, for drawing from the separately loaded item texture (ThreadLoading loads
 * tex/items/items just before calling initialize with the matching XML). initialize must run
 * before the fields are read; until then each is an empty Rectangle, and calling it again builds a
 * new TexturePack and reassigns every field.
 */
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Snippets;

namespace TordeNo
{
    static class ItemGfx
    {
        /// <summary>
        /// Used only by acquireData's lookups after initialize builds it.
        /// </summary>
        static TexturePack texturePack = null;

        public static Rectangle medipack1;
        public static Rectangle medipack2;
        public static Rectangle candle1;
        public static Rectangle candle2;
        public static Rectangle candle3;
        public static Rectangle candle4;
        public static Rectangle armor1;
        public static Rectangle clip5;
        public static Rectangle shell1;
        public static Rectangle column0;
        public static Rectangle tree0;
        public static Rectangle television;
        public static Rectangle rocket1;
        public static Rectangle key0, key1, key2;
        public static Rectangle coin0, coin1, coin2;
        public static Rectangle escopeta, metralleta, missileLauncher;

        /// <summary>
        /// Four barrel rectangles, filled from barrel1_0.png to barrel1_3.png in matching order.
        /// </summary>
        public static Rectangle barrel1_0;
        public static Rectangle barrel1_1;
        public static Rectangle barrel1_2;
        public static Rectangle barrel1_3;

        public static void initialize(string fn)
        {
            texturePack = new TexturePack();
            texturePack.initialize(fn);

            acquireData();
        }
        /// <summary>
        /// Several fields differ from their sprite names: clip5 reads bullets.png, television
        /// tv.png, column0 column1.png, tree0 tree1.png, rocket1 rocket.png and candle1 to candle4
        /// cand1.png to cand4.png, so renaming an atlas entry means changing the string here, not
        /// the field.
        /// </summary>
        static void acquireData()
        {
            medipack1 = texturePack.getSpriteRectangleByName("medipack1.png");
            medipack2 = texturePack.getSpriteRectangleByName("medipack2.png");
            rocket1 = texturePack.getSpriteRectangleByName("rocket.png");
            candle1 = texturePack.getSpriteRectangleByName("cand1.png");
            candle2 = texturePack.getSpriteRectangleByName("cand2.png");
            candle3 = texturePack.getSpriteRectangleByName("cand3.png");
            candle4 = texturePack.getSpriteRectangleByName("cand4.png");
            column0 = texturePack.getSpriteRectangleByName("column1.png");
            tree0 = texturePack.getSpriteRectangleByName("tree1.png");
            armor1 = texturePack.getSpriteRectangleByName("armor1.png");
            clip5 = texturePack.getSpriteRectangleByName("bullets.png");
            shell1 = texturePack.getSpriteRectangleByName("shell1.png");
            key0 = texturePack.getSpriteRectangleByName("key0.png");
            key1 = texturePack.getSpriteRectangleByName("key1.png");
            key2 = texturePack.getSpriteRectangleByName("key2.png");
            television = texturePack.getSpriteRectangleByName("tv.png");
            coin0 = texturePack.getSpriteRectangleByName("coin0.png");
            coin1 = texturePack.getSpriteRectangleByName("coin1.png");
            coin2 = texturePack.getSpriteRectangleByName("coin2.png");
            barrel1_0 = texturePack.getSpriteRectangleByName("barrel1_0.png");
            barrel1_1 = texturePack.getSpriteRectangleByName("barrel1_1.png");
            barrel1_2 = texturePack.getSpriteRectangleByName("barrel1_2.png");
            barrel1_3 = texturePack.getSpriteRectangleByName("barrel1_3.png");
            escopeta = texturePack.getSpriteRectangleByName("escopeta.png");
            metralleta = texturePack.getSpriteRectangleByName("metralleta.png");
            missileLauncher = texturePack.getSpriteRectangleByName("missileLauncher.png");
        }
    }
}
