/*
 * Holds a key's position, width and two strings; the two-argument constructor sets width 2 and
 * leaves both strings null.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace Snippets
{
	class KeyboardKey
	{
		public int x;
		public int y;
		public int w;
		
		public string ch;
		public string text;
		
		public KeyboardKey()
		{}
		
		public KeyboardKey(int _x, int _y)
		{
			x=_x;
			y=_y;
			w=2;
			
			text=null;
		}
		
		public KeyboardKey(int _x, int _y, int _w, string _char, string _text)
		{
			x=_x;
			y=_y;
			w=_w;
			
			ch=_char;
			text=_text;
		}
	}
}
