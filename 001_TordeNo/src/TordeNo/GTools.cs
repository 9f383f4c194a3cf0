/*
 * Static helpers shared across the game, all working through the global state in `g`: a soft-edged
 * shadow texture, SpriteBatch setup that scales virtual GUI and game resolutions to the real
 * screen, and conversions between those spaces. It also holds 2D vector math used for hit-angle
 * damage scaling and side tests, and on-screen control drawing gated by config, platform and match
 * state. The rest are small checks on names, ammo, difficulty and progress. The GUI helpers assume
 * `g.screenWidth/Height` and `g.guiWidth/Height` are set and non-zero before any call.
 */
using System;
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo
{
  static class GTools
  {
    /// <summary>
    /// Gives 1 inside a centred band `midaCentre` wide and a linear ramp from 0 at each texture
    /// edge up to the band. With textureSize 128 and midaCentre 96: lim1 16, lim2 112; pixel 8
    /// gives 8/16 = 0.5, pixel 120 reflects to 8 and also gives 0.5, pixel 0 gives 0. midaCentre
    /// must be below textureSize so the ramp width is positive.
    /// </summary>
    static float getAlphaForShadowTexture(int textureSize, int currentPixel, int midaCentre)
		{
			int lim1 = (textureSize - midaCentre)/2; 
			int lim2 = (textureSize + midaCentre)/2;

			if (currentPixel > lim1 && currentPixel < lim2) return 1f; //skip

			// Same value as lim1: the width of each edge ramp, used as the divisor.
			int lim3 = (textureSize - midaCentre)/2; 

			int cp;
			// Mirrors the right half onto the left so both edges ramp up from zero symmetrically.
			if (currentPixel < textureSize/2) cp = currentPixel;
			else cp = textureSize-currentPixel; //reflect to left

			return (float)cp/(float)lim3;
		}	
		
    /// <summary>
    /// Builds a 128x128 black texture whose alpha is the product of the horizontal and vertical
    /// ramps times 0.8. The centre sits at 0.8 and the corners fade in both directions. The caller
    /// owns the returned texture.
    /// </summary>
    public static Texture2D createShadowTexture()
		{
			int midaX = 64 + 32;
			int midaY = 64 + 32;
			
			int w = 128;
			int h = 128;
      // Needs `g.GraphicsDevice` to exist already, so this can only run after graphics
      // initialisation.
      Texture2D tex = new Texture2D(g.GraphicsDevice, w, h);
      Color[] tx = new Color[w * h];
			
			for (int y = 0; y < h; y++)
			{
				float alphaY, alphaX, alpha;
				for (int x = 0; x < w; x++)
				{
					alphaX = getAlphaForShadowTexture(w, x, midaX);
					// Multiplying the two axis ramps makes the corners fade faster than the edges.
					alphaY = getAlphaForShadowTexture(h, y, midaY) * alphaX;
					alpha = alphaY * 0.8f;
					// The literal 128 is the row stride and matches `w`.
					tx[x + (y*128)] = new Color(0f, 0f, 0f, alpha);
				}
			}
			
			tex.SetData(tx);
			return tex;
    }
    
		/// <summary>
		/// Reads one bit from `data[index]` at `mask`, least significant bit first, then advances
		/// the cursor. Once bit 128 has been read, mask goes back to 1 and index moves to the next
		/// byte. Callers start with mask 1 and keep mask and index between calls.
		/// </summary>
		static int popBit(ref byte[] data, ref int mask, ref int index)
		{
			int x = 0;
			if ((data[index] & mask) != 0) x = 1;
			mask = mask << 1;
			if (mask > 128)
			{
				mask = 1;
				index++;
			}
			return x;
		}

    /// <summary>
    /// The teens check runs before the last-digit check, so 11, 12, 13 and 111 get "th" while 21
    /// gets "st" and 102 gets "nd". Negative inputs give negative remainders, so they always end in
    /// "th".
    /// </summary>
    public static string getOrdinal(int number)
    {
      string sNumber = string.Format("{0}", number);
      int mod100 = (number % 100);
      
      if (mod100 > 9 && mod100 < 20)
      {
        return sNumber + "th";
      }
      
      int mod10 = (number % 10);
      
      if (mod10 == 1) return sNumber + "st";
      if (mod10 == 2) return sNumber + "nd";
      if (mod10 == 3) return sNumber + "rd";
      
      return sNumber + "th";
    }

    static public void beginGuiSpriteBatch()
    {
      // Default GUI state: non-premultiplied alpha, linear clamped sampling, no depth test, no
      // culling.
      beginGuiSpriteBatch(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone);
    }
                                              
    static public void beginGuiSpriteBatch(SpriteSortMode    sortMode,
                                              BlendState      blendState,
                                              SamplerState    samplerState,
                                              DepthStencilState    depthStencilState,
                                              RasterizerState    rasterizerState)
    {
      try
      {
        Matrix m = Matrix.Identity;
        // Scales x and y separately, so GUI art stretches when the screen aspect differs from the
        // GUI aspect. With GUI 800x480 and screen 1600x960 both factors are 2.
        m = m * Matrix.CreateScale(new Vector3((float)g.screenWidth / (float)g.guiWidth, (float)g.screenHeight / (float)g.guiHeight, 1));
        g.guiSpriteBatch.Begin(               sortMode,
                                              blendState,
                                              samplerState,
                                              depthStencilState,
                                              rasterizerState,
                                              null,
                                              m);
      }
      catch { }
    }
    
    /// <summary>
    /// Uses the same ratios as the GUI batch matrix, so a GUI coordinate lands on the screen pixel
    /// where it is drawn.
    /// </summary>
    public static Vector2 guiToScreen(Vector2 gui)
    {
      Vector2 screen = new Vector2();
      screen.X = gui.X * (float)g.screenWidth / (float)g.guiWidth;
      screen.Y = gui.Y * (float)g.screenHeight / (float)g.guiHeight;
      return screen;
    }
    
    /// <summary>
    /// Exact inverse of guiToScreen up to float rounding, e.g. for turning touch positions into GUI
    /// coordinates.
    /// </summary>
    public static Vector2 screenToGui(Vector2 screen)
    {
      Vector2 gui = new Vector2();
      gui.X = screen.X * (float)g.guiWidth / (float)g.screenWidth;
      gui.Y = screen.Y * (float)g.guiHeight / (float)g.screenHeight;
      return gui;
    }
    
    /// <summary>
    /// Scales uniformly by the width ratio only, so game height follows width. Unlike the GUI batch
    /// it uses the default depth-stencil state.
    /// </summary>
    static public void beginGameSpriteBatch(RasterizerState customRasterizerState = null)
    {
      if (customRasterizerState == null) customRasterizerState = RasterizerState.CullNone;
      
      float ratio = (float)g.screenWidth / (float)g.gameWidth;
      Matrix m = Matrix.Identity;
      m = m * Matrix.CreateScale(ratio);
      g.gameSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.LinearClamp, DepthStencilState.Default, customRasterizerState, null, m);
    }
    
    public static bool isUnsetPlayerName(string playerName)
    {
      if (String.IsNullOrEmpty(playerName)) return true;
      // Only the lower- and capitalised prefixes are checked, so "PLAYER1" and whitespace-only
      // names count as set here.
      if (playerName.StartsWith("user") || playerName.StartsWith("User")) return true;
      if (playerName.StartsWith("player") || playerName.StartsWith("Player")) return true;
      return false;
    }
    
    /// <summary>
    /// Returns a centred square crop with the shorter side as its size. A 640x480 photo gives (80,
    /// 0, 480, 480). An odd size difference rounds the offset down.
    /// </summary>
    static public Rectangle getSourceRectForSquarePhoto(int width, int height)
    {
      Rectangle srcRect;

      //Crop the photo down to a square
      if (height >= width)
      {
        //Photo is taller than it is wide, crop the height.
        var heightDiff = height - width;
        var y = heightDiff / 2;
        srcRect = new Rectangle(0, y, width, width);
      }
      else
      {
        //Photo is wider than it is tall, crop the width.
        var widthDiff = width - height;
        var x = widthDiff / 2;
        srcRect = new Rectangle(x, 0, height, height);
      }
      
      return srcRect;
    }
    
    /// <summary>
    /// Unlike isUnsetPlayerName, prefixes are matched after upper-casing, so any casing of "player"
    /// or "user" fails, and whitespace-only names fail too.
    /// </summary>
    public static bool isValidPlayerName(string playerName)
    {
      if (string.IsNullOrEmpty(playerName)
       || playerName.ToUpper().StartsWith("PLAYER")
       || playerName.ToUpper().StartsWith("USER")
       || playerName.Trim().Length <= 0)
        return false;
      else
        return true;
    }
    
    public static Vector2 stringToVector2(string str)
    {
      // Expects exactly "x;y". Any other part count yields (0,0), and each part goes to `cpp.atof`
      // with 0 as second argument. A null string throws.
      string[] x = str.Split(';');
      if (x.Length != 2) return new Vector2(0, 0);

      return new Vector2(cpp.atof(x[0], 0), cpp.atof(x[1], 0));
    }
    
    public static object getEnumValueFromString(Type enumType, string name)
    {
      // Case-insensitive. Throws ArgumentException when no member matches, and callers must cast
      // the boxed result.
      return Enum.Parse(enumType, name, true);
    }

    /// <summary>
    /// Computes v − 2(v·n)n, which reflects correctly only when `wall` is a unit normal. With
    /// vector (1,-1) and wall (0,1): A = -1 and the result is (1,1).
    /// </summary>
    public static Vector2 reflectVector(Vector2 vector, Vector2 wall)
    {
      float A = Vector2.Dot(vector, wall);
      return (-2 * A * wall) + vector;
    }
    
    public static float pointToLineDistanceSquared(Vector2 point, Vector2 linePoint, Vector2 lineVector)
    {
    	// Normalising the by-value copy leaves the caller's vector unchanged and makes t the
    	// signed projection length.
    	lineVector.Normalize();
    	Vector2 lineStart = linePoint;
    	Vector2 lineEnd = linePoint + lineVector;
    	float t = Vector2.Dot( point - lineStart, lineEnd - lineStart );
    	// Closest point on the infinite line, not a segment, so t may be negative or beyond the
    	// unit step.
    	Vector2 closestPointOnLine = (lineStart + t * (lineEnd - lineStart));
    	return ((point - closestPointOnLine).LengthSquared());
    }
    
    public static float calculateReceivedDamageMultiplierDependingOnAngle(IngameThing thing, Vector2 hitPos, Vector2 damageDirection)
    {
    	if (thing == null) return 1;
    	// Perpendicular distance from the thing's centre to the line of the shot through the hit
    	// point.
    	float lamanoble = (float)Math.Sqrt( pointToLineDistanceSquared(thing.position, hitPos, damageDirection) );
    	
    	// A quarter of the radius counts as a dead-centre hit. Beyond that the remaining offset is
    	// normalised by 0.2, e.g. offset 0.1 with radii 0.2 gives (0.1 − 0.05)/0.2 = 0.25.
    	lamanoble = lamanoble - (thing.radii * 0.25f);
    	if (lamanoble < 0) lamanoble = 0;
    	
    	float porcent = (lamanoble / 0.2f);

    	// Passes 1.15 for a central hit and 0.5 for a glancing one, with `porcent` as the third
    	// argument.
    	return Tools.lerpWithSaturation(1.15f, 0.5f, porcent);
    }
    
    /**
     * En base al vector que determina una linea, y un punto a estudiar, si el punto está a la izquierda de la linea regresa -1, sino 1.
     */
    public static int sideOfALine(Vector2 linePos1, Vector2 linePos2, Vector2 point)
    {
      //(p2x - p1x)*(ycof - p1y) - (p2y - p1y)*(xcof - p1x)
      
      float val =  ((linePos2.X - linePos1.X) * (point.Y - linePos1.Y) - (linePos2.Y - linePos1.Y)*(point.X - linePos1.X));
      
      // val is the 2D cross product. A point exactly on the line (val 0) returns 1.
      if (val > 0)
        return -1;
      else
        return 1;
    }
    
    public static Vector2 getVectorFromDirection4W(Direction4Ways d4w)
    {
      switch(d4w)
      {
        // Up is negative y, matching screen coordinates where y grows downward.
        case Direction4Ways.Up: return new Vector2(0, -1);
        case Direction4Ways.Down: return new Vector2(0, 1);
        case Direction4Ways.Left: return new Vector2(-1, 0);
        case Direction4Ways.Right: return new Vector2(1, 0);
        // Values outside the four cases fall back to Right.
        default: return new Vector2(1, 0);
      }
    }
    
    /// <summary>
    /// Vector lengths do not matter. The result lies in (−π, π], e.g. v1 (1,0) and v2 (0,1) give
    /// π/2.
    /// </summary>
    public static float getSignedAngleBetweenVector2AsRadians(Vector2 v1, Vector2 v2)
    {
      //        dot = x1*x2 + y1*y2      # dot product between [x1, y1] and [x2, y2]
      //        det = x1*y2 - y1*x2      # determinant
      //        angle = atan2(det, dot)  # atan2(y, x) or atan2(sin, cos)
      
      return (float)Math.Atan2(v1.X * v2.Y - v1.Y * v2.X, v1.X * v2.X + v1.Y * v2.Y);
    }
    
    public static float getSignedAngleBetweenVector2AsDegrees(Vector2 v1, Vector2 v2)
    {
      //        dot = x1*x2 + y1*y2      # dot product between [x1, y1] and [x2, y2]
      //        det = x1*y2 - y1*x2      # determinant
      //        angle = atan2(det, dot)  # atan2(y, x) or atan2(sin, cos)
      return MathHelper.ToDegrees((float)Math.Atan2(v1.X * v2.Y - v1.Y * v2.X, v1.X * v2.X + v1.Y * v2.Y));
    }

    public static Vector2 rotate2DAngle(Vector2 v, float angle)
    {
      // Applies the transposed rotation matrix: (1,0) with angle π/2 becomes (0,-1).
      return new Vector2((float)(v.X * Math.Cos(angle) + v.Y * Math.Sin(angle)), (float)(-v.X * Math.Sin(angle) + v.Y * Math.Cos(angle)));
    }

    
    public static void drawMenuBase(string title, int yOffset = 0)
    {
      // The title is a language key and is translated before drawing.
      title = Lang.getText(title);
      
      // The 1.5 scale is not reset afterwards, so later prints with `menuFont` keep it unless they
      // set their own.
      g.menuFont.setScale(1.5f);
      g.menuFont.print(g.spriteBatch, g.guiWidth / 2, 98 + yOffset, title, PrintFlags.Centered | PrintFlags.RightEdge);
    }
    
    public static void drawActionButton(int alpha)
    {
      if (pcfg.isTVOS) return;
      
      if (g.player.hp <= 0) return;
      // In the tutorial (nCity −1) the button is always fully opaque.
      if (g.partida.nCity == -1 && alpha != 255) alpha = 255;
      
      if (g.cfg.showControls == 2) return;
      if (g.partida.ingameMenu != IngameMenuType.None) return;
      
      Color col = new Color(255, 255, 255, alpha);
      if (g.cfg.showControls == 0) col = new Color(255, 255, 255, 255);
      
      Rectangle btnRect = MenuGfx.actionFireRectangle;
      Rectangle dstRect = new Rectangle(30, 100, btnRect.Width, btnRect.Height);
      
      g.spriteBatch.Draw(g.img.menuTexture, dstRect, btnRect, new Color(255, 255, 255, alpha));
      // Leaves the font's default colour changed for later prints.
      g.defaultFont.setDefaultColor(new Color(255, 255, 255, alpha));
      g.defaultFont.print(g.spriteBatch, 120, 135, "ACTION", PrintFlags.Centered | PrintFlags.BottomEdge);
    }
    
    public static void drawFireButton(int alpha)
    {
      int scrHeight = 600;
      
      if (pcfg.isTVOS) return;
      
      if (g.partida.onlineGame) return;

      if (g.player.hp <= 0) return;
      
      // Unlike the action button, the fire button is hidden in the tutorial unless drawn at full
      // alpha.
      if (g.partida.nCity == -1 && alpha != 255) return;
      
      if (g.cfg.showControls == 2) return;
      if (g.partida.ingameMenu != IngameMenuType.None) return;
      
      
      int iftex = 100;
      Color col = new Color(255, 255, 255, alpha);
      if (g.cfg.showControls == 0) col = new Color(255, 255, 255, 255);
      
      // The main button goes at x 600, y 100.
      drawFireButton(scrHeight, iftex, col, false);
      
      if (g.cfg.tutorialPassed && !Control.isTouchActionAvailable() && !g.forceActionButton)
      {
        // The extra smaller button appears only when touch action is unavailable and not forced.
        // It sits at y 148, or y 68 when `noAdvertsPurchased` is set.
        if (g.cfg.noAdvertsPurchased) iftex -= 80;
        drawFireButton(30, iftex + 48, col, true);
      }
    }
    
    static void drawFireButton(int x, int y, Color col, bool smaller)
    {
      Rectangle fireRect = MenuGfx.actionFireRectangle;
      Rectangle dstRect = new Rectangle(x, y, fireRect.Width, fireRect.Height);
      // Only the destination shrinks, so the full source art is squashed vertically. The label
      // moves up 20 to stay inside.
      if (smaller) dstRect.Height -= 40;
      g.spriteBatch.Draw(g.img.menuTexture, dstRect, fireRect, col);
      g.defaultFont.setDefaultColor(col);
        g.defaultFont.print(g.spriteBatch, x + 90, y + 35 - (smaller ? 20 : 0), "FIRE", PrintFlags.Centered | PrintFlags.BottomEdge);
    }
    
    public static void drawMovementVPad(int alpha)
    {
      if (pcfg.isTVOS) return;
      
      if (g.partida.nCity == -1) return;

      if (g.cfg.showControls == 2) return;
      // Only showControls 0 draws the pads. Both use the same source art, 160x160, 40 px in from
      // the bottom corners.
      if (g.cfg.showControls == 1) return; //Disable virtual pad on PC
      
      Color col = new Color(255, 255, 255, alpha);
      
      Rectangle lookAt = MenuGfx.virtualPad;
      Rectangle apuntPad = new Rectangle(40, g.screenHeight - 160 - 40, 160, 160);
      
      g.spriteBatch.Draw(g.img.menuTexture, apuntPad, lookAt, col);
      
      apuntPad = new Rectangle(g.screenWidth - 160 - 40, g.screenHeight - 160 - 40, 160, 160);
      
      g.spriteBatch.Draw(g.img.menuTexture, apuntPad, lookAt, col);
    }
    
    /**
     * Se determina floor y ceil en base a celdas adyacentes, para corregir el FORK CLITCH-BUG.
     */
    public static void getNearbyFloorAndCeil(Cell cell, out int floor, out int ceil)
    {
      // Both stay 0 when no neighbour qualifies.
      floor = 0;
      ceil = 0;
      
      // Neighbours are tried up, down, left, right. The first existing one with both indices not
      // −1 supplies the values.
      Cell adyacent = g.level.getCellAt(cell.x, cell.y - 1); //Up
      
      if (adyacent == null || adyacent.floorIndex == -1 || adyacent.ceilIndex == -1)
        adyacent = g.level.getCellAt(cell.x, cell.y + 1); //Down
      
      if (adyacent == null || adyacent.floorIndex == -1 || adyacent.ceilIndex == -1)
        adyacent = g.level.getCellAt(cell.x - 1, cell.y); //Left
      
      if (adyacent == null || adyacent.floorIndex == -1 || adyacent.ceilIndex == -1)
        adyacent = g.level.getCellAt(cell.x + 1, cell.y); //Right
      
      if (adyacent == null || adyacent.floorIndex == -1 || adyacent.ceilIndex == -1)
        return;
      
      floor = adyacent.floorIndex;
      ceil = adyacent.ceilIndex;
    }
    
    public static void drawStar(Rectangle dst, float percentage, Color color)
    {
      Rectangle star = MenuGfx.star;
      
      // Negative percentages draw nothing, and 1 or more draws the whole star.
      if (percentage < 0) return;
      
      if (percentage >= 1)
      {
        g.spriteBatch.Draw(g.img.menuTexture, dst, star, color);
        return;
      }
      
      // Partial stars are capped at 0.9, so they always look less than full.
      if (percentage > 0.9f) percentage = 0.9f;
      
      // Width in source pixels: 0 gives 3, 0.5 gives 18, 0.9 gives 30 after truncation. The
      // destination gets the same width, so the left part of the star is cut off rather than
      // stretched.
      float scaleX = 3 + (31) * percentage;
      
      star.Width = (int)scaleX;
      dst.Width = star.Width;
      
      g.spriteBatch.Draw(g.img.menuTexture, dst, star, color);
    }
    
    public static int getMaxHealth()
    {
      return 100;
    }
    
    public static float getEnemyHpMultiplier()
    {
      // Difficulties 0, 1 and 2 scale enemy HP to 40%, 60% and 80%. Any other value keeps full HP.
      switch(g.partida.dificultat)
      {
      	case 0: return 0.4f;
      	case 1: return 0.6f;
      	case 2: return 0.8f;
      	default: return 1f;
      }
    }

    /** 
     * Amount too low para avisar la primera vez.
     */
    public static bool canShowMessageLowOnAmmo()
    {
      // Returns true only when slots 0, 1 and 3 are all low (0 at most 9, 1 at most 3, 3 at most
      // 9). Slot 2 is ignored, and ammoInfo needs at least four entries.
      if (!g.cfg.showAmmoHealthWarnings) return false;
      
      //Pal tutorial
      if (MoneyManager.getTotalCash() == 0 && MoneyManager.getTotalCoins() == 0) return false;
      
      if (g.player.ammoInfo[0].amount > 9) return false;
      
      if (g.player.ammoInfo[1].amount > 3) return false;

      if (g.player.ammoInfo[3].amount > 9) return false;
      
      return true;
    }
    
    public static float purchaseMultiplier()
    {
      // Passes 1.0 and 1.5 over a `cashBought` range of 0 to 1000, then adds 0.1 for any purchase
      // at all.
      float mult = Tools.lerpWithSaturation(1.0f, 1.5f, 0, 1000, g.cfg.cashBought);
      if (g.cfg.cashBought > 0) mult += 0.1f;
      return mult;
    }

    public static bool updateMaxLevelReached()
    {
      int currentLevel;
      
      if (g.partida.nCity == -1)
        currentLevel = -1; //Special tutorial level
      else
        currentLevel = g.partida.nCity * 6 + g.partida.nLevel;
      
      int nkeys = 0;
      
      for (int i = 0; i < 3; i++)
      {
        if (g.player.hasKey(i)) nkeys++;
      }
      
      // Progress packs the level and key count into one number: city 2, level 3 with two keys
      // gives (2·6+3)·10+2 = 152. This keeps the order only while nLevel stays below 6 and keys
      // below 10. The tutorial gives −10 plus keys.
      int currentMaxLevel = currentLevel * 10 + nkeys;
      
      // The stored maximum only ever rises, and true means it was raised in `g.cfg`.
      if (currentMaxLevel <= g.cfg.maxLevelReached) return false;
      
      g.cfg.maxLevelReached = currentMaxLevel;
      return true;
    }

    //! Hands the text to the apps that share text (Android's ACTION_SEND).
    public static void share(string text)
    {
      var intent = new Android.Content.Intent("android.intent.action.SEND");
      intent.SetType("text/plain");
      intent.PutExtra("android.intent.extra.TEXT", text);
      // Starts the intent directly with no chooser. `g.activity` must be set, and the call throws
      // if no app handles the action.
      g.activity.StartActivity(intent);
    }
  }
}
