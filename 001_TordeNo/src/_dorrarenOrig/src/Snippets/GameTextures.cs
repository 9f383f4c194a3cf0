/*
 * Holds texture references in public fields only; the fields are filled elsewhere.
 */
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    //! The in-game textures that ThreadLoading loads.
    class GameTextures
    {
        public Texture2D itemTex;
        public Texture2D weaponsTex;
        public Texture2D particlesTex;
        public Texture2D explosion1Tex;
        /// <summary>
        /// Holds named atlas regions, read as TexturePack reads them.
        /// </summary>
        public TexturePack explosion1TexPack;
        public Texture2D stickersTex;
        public Texture2D shadowTex;
        /// <summary>
        /// Several textures are kept per enemy kind; the array lengths are set by whatever fills
        /// them.
        /// </summary>
        public Texture2D[] zombieTextures;
        public Texture2D[] mummyTextures;
        /// <summary>
        /// Floor, ceiling and walls use GenericBatchedGameTexture rather than Texture2D.
        /// </summary>
        public GenericBatchedGameTexture[] floorCeilTexture;
        public GenericBatchedGameTexture[] wallTexture;
    }
}
