/*
 * Loads a texture atlas and resolves the weapon animation frames, the muzzle flashes and the
 * crosshair into regions that WeaponManager's draw methods index by frame. initialize must run
 * before any weapon is drawn, since the arrays are null until then.
 */
using System;
using System.Collections.Generic;
using Snippets;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    static class WeaponRect
    {
        static TexturePack texturePack;

		public static AtlasInfo[] gun0;
		public static AtlasInfo[] axe0;
		public static AtlasInfo[] missileLauncher0;
		public static AtlasInfo[] metralleta0;
		public static AtlasInfo[] escopeta0;

		public static AtlasInfo[] flash;
		public static AtlasInfo hud;
        public static void initialize(string fn)
        {
            texturePack = new TexturePack();
            texturePack.initialize(fn);
			acquireData();
        }
		/// <summary>
		/// Builds names from the pattern and index, starting at start and stepping by step, and
		/// stops at the first missing name: "colt357_{0:0000}.png" with step 2 asks for
		/// colt357_0000.png, colt357_0002.png and so on. If the first name is missing, the array is
		/// empty.
		/// </summary>
		static AtlasInfo[] getWeaponAnimationAsArray(string pattern, int start = 0, int step = 1)
		{
			int i;
			string name;
			List<AtlasInfo> l = new List<AtlasInfo>();
			
			i = start;
			while (true) {
				name = String.Format(pattern, i);
				AtlasInfo r = texturePack.getAtlasInfoByName(name);
				if (r == null)
					break;
				l.Add(r);

				i += step;
			}
			return l.ToArray();
		}
        static void acquireData()
        {
			gun0 = getWeaponAnimationAsArray("colt357_{0:0000}.png", 0, 2);
			axe0 = getWeaponAnimationAsArray("dst1_{0:0000}.png", 0, 2);
			missileLauncher0 = getWeaponAnimationAsArray("miss_{0:0000}.png", 0, 1);
			metralleta0 = getWeaponAnimationAsArray("metr_{0:0000}.png", 0, 1);
			escopeta0 = getWeaponAnimationAsArray("escopeta_{0:0000}.png", 0, 1);

			// Flash names start at 1 and use one digit.
			flash = getWeaponAnimationAsArray("flash6{0:0}.png", 1, 1);
			
			hud = texturePack.getAtlasInfoByName("hud.png");
        }
		
    }
}
