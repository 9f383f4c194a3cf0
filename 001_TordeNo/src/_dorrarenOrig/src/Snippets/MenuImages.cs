using Microsoft.Xna.Framework.Graphics;

namespace TordeNo
{
    //! The menus' texture atlas, whose regions MenuGfx names.
    class MenuImages
    {
        /// <summary>
        /// Null until loaded, as nothing here sets it.
        /// </summary>
        public Texture2D menuTexture;
    }
}
