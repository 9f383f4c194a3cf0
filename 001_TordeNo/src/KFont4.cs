/*
 * Loads a bitmap font into a glyph table plus an equivalent SpriteFont, then measures, wraps and
 * draws text glyph by glyph with a SpriteBatch. Each print passes the text through prepareText
 * (translator, escaped line breaks, case, accents). It picks a scale: a pending withScale value,
 * else the setScale value under PrintFlags.Scale, else 1, always times the fixedFontSize factor.
 * Lines are then placed by the alignment flags. withScale and withMaxWidth leave one-shot state
 * that the next print reads and clears, so chain them directly before that print. measure and
 * advance share one spacing rule, so measured widths match the drawn glyph positions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	//! A bitmap font: glyph rectangles of one texture, with the metrics of a KML font file.
	/*!
		The file (Content/NAME.kml) holds {texture}, {lineHeight}, {spaceWidth} and one
		{char}code;x;y;width;height[;deltaY;leftDelta;rightDelta] line for each glyph.
		Sizes are in texture pixels; fixedFontSize, when set, is the height the font is drawn at.
	*/
	public class KFont4
	{
		public float interletterSpace;
		public float fixedFontSize;
		public float CRsize;
		public float spaceWidth;
		public SpriteFont sprFont;

		Texture2D texture;
		Dictionary<char, CharacterInfo> glyphs = new Dictionary<char, CharacterInfo>();
		int glyphOverlap;
		int screenWidth;
		int lineHeight = 16;
		Vector2 scale = Vector2.One;
		Color defaultColor = Color.White;
		float alpha = 1f;
		Func<string, string> translator;
		/// <summary>
		/// Null means no one-shot scale is pending.
		/// </summary>
		Vector2? nextScale;
		/// <summary>
		/// 0 means no width limit.
		/// </summary>
		float nextMaxWidth;

		//! glyphOverlap: pixels of each glyph's outline that overlap the next one. screenWidth: width that wrapped text fills.
		public KFont4(int glyphOverlap, int screenWidth)
		{
			this.glyphOverlap = glyphOverlap;
			this.screenWidth = screenWidth;
		}

		public void loadDorrarenFont(string fn)
		{
			KMLTree tree = KMLTree.createKMLTree(FileIO.readContentFile(fn + ".kml"));
			if (tree == null)
				throw new Exception("Font not found: " + fn);

			lineHeight = tree.getInt("lineHeight", 16);
			// If absent, a third of lineHeight; for example, 16 gives 5.33.
			spaceWidth = tree.getFloat("spaceWidth", lineHeight / 3f);
			glyphs.Clear();
			foreach (KMLTree c in tree.findAll("char"))
			{
				// Fewer than 5 fields skips the line. The three deltas are read only when all 8
				// fields are present, so a line with 6 or 7 fields sets no deltas.
				int[] v = c.value.Split(';').Select(s => cpp.atoi(s)).ToArray();
				if (v.Length < 5)
					continue;
				CharacterInfo info = new CharacterInfo();
				info.rect = new Rectangle(v[1], v[2], v[3], v[4]);
				if (v.Length >= 8)
				{
					info.deltaY = v[5];
					info.leftDelta = v[6];
					info.rightDelta = v[7];
				}
				// A later line with the same code replaces the earlier glyph.
				glyphs[(char)v[0]] = info;
			}
			texture = Tools.safeLoadTexture2D(tree.getString("texture", fn));
			// Must come after the texture load, because the SpriteFont is built on that texture.
			createSpriteFont();
		}

		void createSpriteFont()
		{
			// The lists below are built in this same sorted order, so entry i of each list
			// describes chars[i].
			List<char> chars = glyphs.Keys.OrderBy(c => c).ToList();
			List<Rectangle> bounds = new List<Rectangle>();
			List<Rectangle> cropping = new List<Rectangle>();
			List<Vector3> kerning = new List<Vector3>();
			foreach (char c in chars)
			{
				CharacterInfo info = glyphs[c];
				bounds.Add(info.rect);
				cropping.Add(new Rectangle(0, info.deltaY, info.rect.Width, info.rect.Height));
				// Left delta, width minus overlap, right delta. For width 10, overlap 2 and deltas
				// 1 and 0, this sums to 9, the same as advance without interletterSpace.
				kerning.Add(new Vector3(info.leftDelta, info.rect.Width - glyphOverlap, info.rightDelta));
			}
			// Characters not in the font fall back to '?' only if the font defines '?'.
			char? defaultChar = glyphs.ContainsKey('?') ? '?' : (char?)null;
			sprFont = new SpriteFont(texture, bounds, cropping, chars, lineHeight, 0, kerning, defaultChar);
		}

		public void setTextTranslator(Func<string, string> translator)
		{
			this.translator = translator;
		}

		public void setScale(float s)
		{
			setScale(s, s);
		}

		public void setScale(float sx, float sy)
		{
			scale = new Vector2(sx, sy);
		}

		public void setScale(Vector2 s)
		{
			scale = s;
		}

		public void setDefaultColor(Color col)
		{
			defaultColor = col;
		}

		//! Alpha applied to prints with PrintFlags.Alpha.
		public void setAlpha(float a)
		{
			alpha = a;
		}

		//! The next print is drawn at this scale.
		public KFont4 withScale(float s)
		{
			return withScale(new Vector2(s, s));
		}

		public KFont4 withScale(Vector2 s)
		{
			nextScale = s;
			return this;
		}

		//! The next print fits in this width: wrapped with PrintFlags.UseNewlines, else narrowed.
		public KFont4 withMaxWidth(float w)
		{
			nextMaxWidth = w;
			return this;
		}

		/// <summary>
		/// Null for characters the font lacks; print leaves a space-wide gap for them.
		/// </summary>
		public CharacterInfo getCharacterInfo(char c)
		{
			CharacterInfo info;
			glyphs.TryGetValue(c, out info);
			return info;
		}

		public bool allCharactersPrintable(string text)
		{
			return text.All(c => c == ' ' || c == '\n' || glyphs.ContainsKey(c));
		}

		public int getFontHeight()
		{
			// Uses the base scale only, ignoring setScale: lineHeight 16 with fixedFontSize 24
			// gives 24.
			return (int)(lineHeight * baseScale());
		}

		public float getTextWidth(string text, PrintFlags flags = PrintFlags.None)
		{
			text = prepareText(text, flags);
			// Measures the widest line only. A pending withScale value is used but not cleared,
			// and UseNewlines wrapping is not applied.
			return text.Split('\n').Max(l => measure(l)) * printScale(flags).X;
		}

		//! The text in lines no wider than maxWidth at that scale.
		public string[] splitText(string text, float maxWidth, Vector2 textScale)
		{
			// Only the translator runs here; escaped line breaks, case and accent flags are not
			// applied.
			return wrap(translate(text), maxWidth, baseScale() * textScale.X);
		}

		/// <summary>
		/// Greedy wrapping: for maxWidth 100, s 1 and space width 5, words of widths 40 and 45
		/// measure 90 and share a line; a third word of 20 would make 115 and starts a new line.
		/// </summary>
		string[] wrap(string text, float maxWidth, float s)
		{
			List<string> lines = new List<string>();
			foreach (string paragraph in text.Split('\n'))
			{
				string line = "";
				foreach (string word in paragraph.Split(' '))
				{
					string longer = line.Length == 0 ? word : line + " " + word;
					// The line.Length test keeps a too-wide first word on its own line instead of
					// leaving an empty line.
					if (line.Length > 0 && measure(longer) * s > maxWidth)
					{
						lines.Add(line);
						line = word;
					}
					else
						line = longer;
				}
				lines.Add(line);
			}
			return lines.ToArray();
		}

		//! Drawn at the font's scale only with PrintFlags.Scale (withScale sets it for one print); lines break at '\n'.
		public void print(SpriteBatch sb, float x, float y, string text, PrintFlags flags = PrintFlags.None)
		{
			// Both one-shot values are read and cleared before the null checks, so a skipped print
			// still consumes them.
			float maxWidth = nextMaxWidth;
			Vector2 s = printScale(flags);
			nextScale = null;
			nextMaxWidth = 0;
			if (text == null || texture == null)
				return;

			text = prepareText(text, flags);
			string[] lines = text.Split('\n');
			if (has(flags, PrintFlags.UseNewlines))
				lines = wrap(text, maxWidth > 0 ? maxWidth : screenWidth, s.X);
			else if (maxWidth > 0)
			{
				// Narrows only horizontally: a widest line of 200 with maxWidth 150 multiplies s.X
				// by 0.75 and leaves s.Y unchanged.
				float widest = lines.Max(l => measure(l)) * s.X;
				if (widest > maxWidth)
					s.X *= maxWidth / widest;
			}

			// A positive CRsize replaces lineHeight as the line step, while the last line still
			// adds lineHeight. For example, 3 lines with lineHeight 16, CRsize 20 and scale 1 give
			// 20·2 + 16 = 56.
			float lineStep = (CRsize > 0 ? CRsize : lineHeight) * s.Y;
			float height = lineStep * (lines.Length - 1) + lineHeight * s.Y;
			// Vertical centering moves y up by half the block height; BottomEdge puts the bottom
			// of the last line on y.
			if (has(flags, PrintFlags.Middle | PrintFlags.VCentered | PrintFlags.VCenter | PrintFlags.CenterY))
				y -= height / 2;
			else if (has(flags, PrintFlags.BottomEdge))
				y -= height;

			Color col = defaultColor;
			if (has(flags, PrintFlags.Alpha))
				col *= alpha;

			foreach (string line in lines)
			{
				float px = x;
				// Alignment uses each line's own width, so lines of different lengths align
				// separately.
				if (has(flags, PrintFlags.Centered | PrintFlags.Center | PrintFlags.CenterX | PrintFlags.JustifyCenter))
					px -= measure(line) * s.X / 2;
				else if (has(flags, PrintFlags.RightAlign | PrintFlags.Right | PrintFlags.RightEdge))
					px -= measure(line) * s.X;

				foreach (char c in line)
				{
					CharacterInfo info = getCharacterInfo(c);
					// Spaces and unknown characters draw nothing but still advance.
					if (c != ' ' && info != null)
						sb.Draw(texture, new Vector2(px + info.leftDelta * s.X, y + info.deltaY * s.Y), info.rect, col, 0, Vector2.Zero, s, SpriteEffects.None, 0);
					px += advance(c, info) * s.X;
				}
				y += lineStep;
			}
		}

		public void print(SpriteBatch sb, float x, float y, StringBuilder text, PrintFlags flags = PrintFlags.None)
		{
			print(sb, x, y, text.ToString(), flags);
		}

		static bool has(PrintFlags flags, PrintFlags any)
		{
			// True when any bit is shared, so one mask can test several alias flags at once.
			return (flags & any) != 0;
		}

		float baseScale()
		{
			// For example, fixedFontSize 24 over lineHeight 16 gives 1.5; 0 keeps texture pixels.
			return fixedFontSize > 0 ? fixedFontSize / lineHeight : 1f;
		}

		Vector2 printScale(PrintFlags flags)
		{
			// withScale overrides the Scale flag. The result is multiplied by the base factor, so
			// setScale(2) with base 1.5 draws at 3.
			Vector2 s = nextScale ?? (has(flags, PrintFlags.Scale) ? scale : Vector2.One);
			return s * baseScale();
		}

		string translate(string text)
		{
			return translator == null ? text : translator(text);
		}

		string prepareText(string text, PrintFlags flags)
		{
			text = translate(text).Replace("\r", "");
			if (has(flags, PrintFlags.UseNewlines))
				text = text.Replace("\\n", "\n");
			if (has(flags, PrintFlags.Uppercase))
				text = text.ToUpper();
			if (has(flags, PrintFlags.WithoutAccents))
			{
				StringBuilder plain = new StringBuilder();
				// FormD splits accented letters into a base letter plus a non-spacing mark, and
				// the marks are dropped: é becomes e.
				foreach (char c in text.Normalize(NormalizationForm.FormD))
					if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
						plain.Append(c);
				text = plain.ToString().Normalize(NormalizationForm.FormC);
			}
			return text;
		}

		float advance(char c, CharacterInfo info)
		{
			if (c == ' ' || info == null)
				return spaceWidth + interletterSpace;
			// For example, width 10 − overlap 2 + left 1 + right 0 + interletterSpace 1 = 10.
			return info.rect.Width - glyphOverlap + info.leftDelta + info.rightDelta + interletterSpace;
		}

		float measure(string line)
		{
			float w = 0;
			foreach (char c in line)
				w += advance(c, getCharacterInfo(c));
			return w;
		}
	}
}
