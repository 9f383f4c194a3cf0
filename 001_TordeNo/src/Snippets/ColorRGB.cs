using System;
using Microsoft.Xna.Framework;


namespace Snippets
{
	/// <summary>
	/// Converts between Color and HSV packed in a Vector3 as (hue in degrees, saturation 0..1,
	/// value 0..1).
	/// </summary>
	public static class ColorRGB
	{
		static double MIN3(double x, double y, double z) { return ((x) < (y) && (x) < (z) ? (x) : ((y) < (z) ? (y) : (z))); }
		static double MAX3(double x, double y, double z) { return ((x) > (y) && (x) > (z) ? (x) : ((y) > (z) ? (y) : (z))); }

		// RGB <-> HSV conversion
		public static Vector3 rgbToHsv(Color col)
		{
			hsv_color hsv = new hsv_color();
			rgb_color rgb;
			rgb.r = col.R / 255.0f;
			rgb.g = col.G / 255.0f;
			rgb.b = col.B / 255.0f;

			double min, max, delta;
			min = MIN3(rgb.r, rgb.g, rgb.b);
			max = MAX3(rgb.r, rgb.g, rgb.b);
			hsv.val = max;                                // v
			// Black has no hue or saturation, and returning here keeps the next line from dividing
			// by zero.
			if (hsv.val == 0) return new Vector3(0, 0, 0);
			// Dividing by v makes the largest channel 1, so saturation becomes 1 - min. For
			// (255,128,0): v = 1, s = 1, g ≈ 0.502.
			rgb.r /= hsv.val; rgb.g /= hsv.val; rgb.b /= hsv.val;   // normalize
			min = MIN3(rgb.r, rgb.g, rgb.b);
			max = MAX3(rgb.r, rgb.g, rgb.b);
			hsv.sat = max - min;                       // s
			// A gray has no hue, and the stretch below would divide by zero.
			if (hsv.sat == 0.0)
			{
				hsv.hue = 0.0;
				return new Vector3((float)hsv.hue, (float)hsv.sat, (float)hsv.val);
			}
			/* Normalize saturation to 1 */
			rgb.r = (rgb.r - min) / (max - min);
			rgb.g = (rgb.g - min) / (max - min);
			rgb.b = (rgb.b - min) / (max - min);
			min = MIN3(rgb.r, rgb.g, rgb.b);
			max = MAX3(rgb.r, rgb.g, rgb.b);
			/* Compute hue */
			if (max == rgb.r)
			{
				// After the stretch, channels span 0..1, so each sector adds at most 60 degrees.
				// For (255,128,0): 60 * 0.502 ≈ 30.
				hsv.hue = 0.0 + 60.0 * (rgb.g - rgb.b);
				// Red with blue above green lands below 0, so it wraps into 0..360.
				if (hsv.hue < 0.0) hsv.hue += 360.0;
			}
			else if (max == rgb.g) hsv.hue = 120.0 + 60.0 * (rgb.b - rgb.r);
			else /* max == rgb.b */ hsv.hue = 240.0 + 60.0 * (rgb.r - rgb.g);
			return new Vector3((float)hsv.hue, (float)hsv.sat, (float)hsv.val);
		}

		static int Clamp(int i)
		{
			if (i < 0) return 0;
			if (i > 255) return 255;
			return i;
		}

		/// <summary>
		/// Hue is wrapped into [0,360), so any multiple of 360 gives the same color.
		/// </summary>
		public static Color hsvToRgb(Vector3 hsv)
		{
			double h = (double)hsv.X;
			double s = hsv.Y;
			double v = hsv.Z;
			while (h < 0.0) { h += 360.0; };
			while (h >= 360.0) { h -= 360.0; };
			double r, g, b;
			if (v <= 0.0)
			{ r = g = b = 0.0; }
			else if (s <= 0.0)
			{
				r = g = b = v;
			}
			else
			{
				double hf = h / 60.0;
				// After wrapping, i is 0..5. Cases 6 and -1 catch float rounding at the ends.
				int i = (int)Math.Floor(hf);
				double f = hf - i;
				double pv = v * (1 - s);
				double qv = v * (1 - s * f);
				double tv = v * (1 - s * (1 - f));
				switch (i)
				{

					// Red is the dominant color

					case 0:
						r = v;
						g = tv;
						b = pv;
						break;

					// Green is the dominant color

					case 1:
						r = qv;
						g = v;
						b = pv;
						break;
					case 2:
						r = pv;
						g = v;
						b = tv;
						break;

					// Blue is the dominant color

					case 3:
						r = pv;
						g = qv;
						b = v;
						break;
					case 4:
						r = tv;
						g = pv;
						b = v;
						break;

					// Red is the dominant color

					case 5:
						r = v;
						g = pv;
						b = qv;
						break;

					// Just in case we overshoot on our math by a little, we put these here. Since its a switch it won't slow us down at all to put these here.

					case 6:
						r = v;
						g = tv;
						b = pv;
						break;
					case -1:
						r = v;
						g = pv;
						b = qv;
						break;

					// The color is not defined, we should throw an error.

					default:
					r = g = b = v; // Just pretend its black/white
					break;
				}
			}
			// Casting truncates rather than rounds, so 0.999 gives 254. Clamp keeps v above 1
			// within 0..255.
			int rr, gg, bb; rr = Clamp((int)(r * 255.0)); gg = Clamp((int)(g * 255.0)); bb = Clamp((int)(b * 255.0));
			return new Color(rr, gg, bb);
		}
	}

}
