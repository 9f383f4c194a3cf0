/*
 * Runs the player's weapons: switching, fire timing, the animation clock, when damage lands,
 * automatic switching on ammo, the on-screen weapon sprite with sway, and the weapon-select strip.
 * A shot starts in fireWeapon, which checks the delays, spends ammo, plays sounds and resets
 * startFireTime. update then turns the time since startFireTime into animFrame and applies damage
 * once when the weapon's fire frame is reached. draw reads animFrame, so update should run before
 * draw each frame. The static fields are shared by all of these calls.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo
{
	static class WeaponManager
	{
		#region private members

		/// <summary>
		/// Length of a weapon change in milliseconds: the first half lowers the old weapon and the
		/// second half raises the new one; firing is blocked for the whole time.
		/// </summary>
		const int WeaponChangeTime = 500;
		/// <summary>
		/// Multiplies currentSway to get the on-screen pixel offset of the weapon sprite.
		/// </summary>
		const float swayAmplitude = 10;
		/// <summary>
		/// Maximum ray length for the axe hit in axeDoDamage.
		/// </summary>
		const float MeleeWeaponMaxDistance = 0.35f;
		/// <summary>
		/// Indexed by the integer value of the current weapon: milliseconds after startFireTime
		/// before canFireWeapon allows another shot.
		/// </summary>
		static int[] weaponDelayTime = {
				700,   // Axe
				600,    // Gun
				850,    // escopeta
				130,	// metralleta
				1200	// missileLauncher
			};
		/// <summary>
		/// totalMilis of the last shot or empty click; it is the start of both the fire delay and
		/// the animation clock.
		/// </summary>
		static int startFireTime;
		/// <summary>
		/// lastAnimFrame is written only by the gun, metralleta and escopeta draws, to spot the
		/// frame where the muzzle flash belongs.
		/// </summary>
		static int animFrame, lastAnimFrame;
		/// <summary>
		/// Cleared by fireWeapon and set by update when damage is applied, so each shot deals
		/// damage once.
		/// </summary>
		static bool weaponShootFlag;
		/// <summary>
		/// True only during the update call in which a shot's damage was applied.
		/// </summary>
		static bool _isFiring;
		/// <summary>
		/// Holds a fire request made late in the delay, so update can fire it as soon as
		/// canFireWeapon allows.
		/// </summary>
		static bool fireAtEndOfSequence;
		#endregion

		#region utilities

		/// <summary>
		/// Returns early for the weapon already in hand, so the change timer does not restart;
		/// lastWeapon is what draw lowers during the first half of the change.
		/// </summary>
		public static void startUsing(WeaponType weapon)
		{
			if (g.player.currentWeapon == weapon)
				return;

			g.player.lastWeapon = g.player.currentWeapon;
			g.player.currentWeapon = weapon;
			g.player.currentWeaponUseStartTime = g.tordeNoTime.totalMilis;
		}
		/// <summary>
		/// Weapons not listed here, such as Gun and Metralleta, fall through to NormalBullet.
		/// </summary>
		public static AmmoType getAmmoType(WeaponType weapon)
		{
			if (weapon == WeaponType.MissileLauncher)
				return AmmoType.MissileBullet;
			if (weapon == WeaponType.Escopeta)
				return AmmoType.EscopetaBullet;
			if (weapon == WeaponType.PlasmaWeapon)
				return AmmoType.CellBullet;
			if (weapon == WeaponType.Axe)
				return AmmoType.None;

			return AmmoType.NormalBullet;
		}
		#endregion

		#region Graphical management

		/// <summary>
		/// Smoothed sway state, updated by updateSwayValue and read by every weapon draw.
		/// </summary>
		static Vector2 currentSway = Vector2.Zero;

		/// <summary>
		/// If animFrame is past the gun frames, nothing is drawn, not even the crosshair hud.
		/// </summary>
		static void drawGun(int offsetY = 0)
		{
			if (animFrame >= WeaponRect.gun0.Length)
				return;
			Snippets.AtlasInfo info = WeaponRect.gun0[animFrame];

            //  sway
            Vector2 sway = currentSway * swayAmplitude;
			
            Rectangle r = info.rect;

			Rectangle positionRect = new Rectangle();
			positionRect.Width = 80;
			// Keeps the aspect ratio at a fixed width: a 160x120 source region is drawn at 80x60.
			positionRect.Height = positionRect.Width * r.Height / r.Width;
			positionRect.X = g.guiWidth / 2;
			positionRect.Y = g.guiHeight - positionRect.Height;
			positionRect.X += info.originalRect.X - info.originalRect.Width / 2;
			positionRect.X -= 10;
			positionRect.Y += offsetY;

            positionRect.X += (int)sway.X;
            positionRect.Y += (int)sway.Y;
			
			//Weapon only flash first frame
			if (lastAnimFrame == 0 && animFrame > 0)
				drawFlash(0, 429 + (int)sway.X, 367 + (int)sway.Y, 0.5f);

            g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);

            //  draw hud
			r = WeaponRect.hud.rect;
			positionRect = new Rectangle(g.guiWidth / 2 - r.Width / 2, g.guiHeight / 2 - r.Height / 2,
											r.Width, r.Height);
			g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);
			
            // Saved after drawing so the next draw can spot the move out of frame 0.
            lastAnimFrame = animFrame;
		}
		static void drawAxe(int offsetY = 0)
		{
			// The frame is shifted by 4 within a 15-frame cycle: idle frame 0 shows frame 4, and
			// animFrame 11 wraps to frame 0.
			int frameToDraw = (animFrame + 4) % 15;
			if (frameToDraw >= WeaponRect.axe0.Length)
				return;
			Snippets.AtlasInfo info = WeaponRect.axe0[frameToDraw];

            //  sway
            Vector2 sway = currentSway * swayAmplitude;

            Rectangle r = info.rect;

			Rectangle positionRect = new Rectangle();
			positionRect.Width = 100;
			positionRect.Height = positionRect.Width * r.Height / r.Width;
			positionRect.X = g.guiWidth / 2;
			positionRect.Y = g.guiHeight - positionRect.Height;
			positionRect.X += info.originalRect.X - info.originalRect.Width / 2;
			positionRect.Y += offsetY;

            positionRect.X += (int)sway.X;
            positionRect.Y += (int)sway.Y;

            g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);
		}
		/// <summary>
		/// Draws the frame at its natural size; this weapon gets no flash and no change to
		/// lastAnimFrame.
		/// </summary>
		static void drawMissileLauncher(int offsetY = 0)
		{
			const float scale = 1;

			if (animFrame >= WeaponRect.missileLauncher0.Length)
				return;
			Snippets.AtlasInfo info = WeaponRect.missileLauncher0[animFrame];

            //  sway
            Vector2 sway = currentSway * swayAmplitude;

            Rectangle r = info.rect;

			Rectangle positionRect = new Rectangle();
			positionRect.Width = (int)(r.Width * scale);
			positionRect.Height = (int)(r.Height * scale);
			positionRect.X = g.guiWidth / 2;
			positionRect.Y = g.guiHeight - positionRect.Height;
			positionRect.X += info.originalRect.X - info.originalRect.Width / 2;
			positionRect.X -= 55;
			positionRect.Y += 40;
			positionRect.Y += offsetY;

            positionRect.X += (int)sway.X;
            positionRect.Y += (int)sway.Y;

            g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);

            //  draw hud
			r = WeaponRect.hud.rect;
			positionRect = new Rectangle(g.guiWidth / 2 - r.Width / 2, g.guiHeight / 2 - r.Height / 2,
											r.Width, r.Height);
			g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);
		}	
		/// <summary>
		/// Centres the scaled flash region on (x, y): a 64x64 region at scale 0.5 becomes 32x32 at
		/// (x-16, y-16).
		/// </summary>
		static void drawFlash(int flashType, int x, int y, float scale = 1)
		{
			Rectangle r = WeaponRect.flash[flashType].rect;
			int w = (int)(r.Width * scale);
			int h = (int)(r.Height * scale);
			Rectangle positionRect = new Rectangle(x - w / 2, y - h / 2, w, h);
			g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);
		}
		/// <summary>
		/// The flash appears on the draw where the animation leaves frame 1 and uses flash region
		/// 2; the X position ignores the frame's original offset.
		/// </summary>
		static void drawMetralleta(int offsetY = 0)
		{
			const float scale = 0.8f;

			if (animFrame >= WeaponRect.metralleta0.Length)
				return;
			Snippets.AtlasInfo info = WeaponRect.metralleta0[animFrame];

            //  sway
            Vector2 sway = currentSway * swayAmplitude;

            Rectangle r = info.rect;

			Rectangle positionRect = new Rectangle();
			positionRect.Width = (int)(r.Width * scale);
			positionRect.Height = (int)(r.Height * scale);
			positionRect.X = g.guiWidth / 2;
			positionRect.Y = g.guiHeight - positionRect.Height;
			positionRect.X += 15;
			positionRect.Y += offsetY;

            positionRect.X += (int)sway.X;
            positionRect.Y += (int)sway.Y;
			
			//Weapon only flash first frame
			if (lastAnimFrame == 1 && animFrame > 1)
				drawFlash(2, 425 + (int)sway.X, 317 + (int)sway.Y);

            g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);

            //  draw hud
			r = WeaponRect.hud.rect;
			positionRect = new Rectangle(g.guiWidth / 2 - r.Width / 2, g.guiHeight / 2 - r.Height / 2,
											r.Width, r.Height);
			g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);
			
            lastAnimFrame = animFrame;
		}
		/// <summary>
		/// Drawn at 1.5 times size, with flash region 4 shown when the animation leaves frame 0.
		/// </summary>
		static void drawEscopeta(int offsetY = 0)
		{
			const float scale = 1.5f;

			if (animFrame >= WeaponRect.escopeta0.Length)
				return;
			Snippets.AtlasInfo info = WeaponRect.escopeta0[animFrame];

            //  sway
            Vector2 sway = currentSway * swayAmplitude;

            Rectangle r = info.rect;

			Rectangle positionRect = new Rectangle();
			positionRect.Width = (int)(r.Width * scale);
			positionRect.Height = (int)(r.Height * scale);
			positionRect.X = g.guiWidth / 2;
			positionRect.Y = g.guiHeight - positionRect.Height;
			positionRect.X += info.originalRect.X - info.originalRect.Width / 2;
			positionRect.X -= 5;
			positionRect.Y += offsetY;

            positionRect.X += (int)sway.X;
            positionRect.Y += (int)sway.Y;
			
			//Weapon only flash first frame
			if (lastAnimFrame == 0 && animFrame > 0)
				drawFlash(4, 407 + (int)sway.X, 270 + (int)sway.Y);

            g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);

            //  draw hud
			r = WeaponRect.hud.rect;
			positionRect = new Rectangle(g.guiWidth / 2 - r.Width / 2, g.guiHeight / 2 - r.Height / 2,
											r.Width, r.Height);
			g.spriteBatch.Draw(g.tex.weaponsTex, positionRect, r, Color.White);
			
            lastAnimFrame = animFrame;
		}
		#endregion

		#region updating

		/// <summary>
		/// Moves currentSway 10% of the way toward a sine-based target on each call, so the weapon
		/// eases into its bob instead of jumping.
		/// </summary>
		static void updateSwayValue()
		{
			float maxSway = 16;   // in pixels

			float maxDistancePerFrame = 0.0024f;

			float swayValue = g.player.deltaPosition.X * g.player.deltaPosition.X +
								g.player.deltaPosition.Y * g.player.deltaPosition.Y;

			swayValue /= g.tordeNoTime.secondsThisFrame / 0.0165f;

			// Only whether the player moved decides the amplitude: 0 when standing still,
			// otherwise 0.0024 * 1024 = 2.4576, which is under the 16 cap.
			if (g.player.deltaPosition.LengthSquared() == 0)		
				swayValue = 0;
			else
				swayValue = maxDistancePerFrame;

			swayValue *= 1024;

			if (swayValue > maxSway)
				swayValue = maxSway;

			// At 0.003 rad per millisecond the side sway repeats about every 2094 ms; the vertical
			// sway runs twice as fast and starts at its peak because of the π/2 phase.
			float lateralSway = (float) Math.Sin(g.tordeNoTime.totalMilis * 0.003f);
			float verticalSway = (float) Math.Sin(Math.PI / 2 + g.tordeNoTime.totalMilis * 0.003f * 2);

			float desiredSwayX = swayValue * lateralSway - currentSway.X;
			// 1 + verticalSway spans 0 to 2, so the vertical target is never negative and only
			// pushes the weapon down.
			float desiredSwayY = swayValue * (1 + verticalSway) - currentSway.Y;


			// Example: current 0 and target 2.4 give 0.24 after one call.
			currentSway.X = currentSway.X + desiredSwayX * 0.1f;
			currentSway.Y = currentSway.Y + desiredSwayY * 0.1f;

			if (currentSway.Y < 0)
				currentSway.Y = 0;
		}
		
		/// <summary>
		/// A change shows the old weapon for its first 250 ms, sinking by one pixel per millisecond
		/// elapsed, then the new weapon rising from 250 px down to 0 by 500 ms.
		/// </summary>
		public static void draw()
		{
			int animOffsetY;
			int timeWithCurrentWeapon = g.tordeNoTime.totalMilis - g.player.currentWeaponUseStartTime;

			//When connected with a network gametime delay may be < 0 sometimes
			if (timeWithCurrentWeapon < 0)
				g.player.currentWeaponUseStartTime = g.tordeNoTime.totalMilis - WeaponChangeTime;
			
			if (timeWithCurrentWeapon < WeaponChangeTime) {
				if (timeWithCurrentWeapon < WeaponChangeTime / 2) {
					animOffsetY = timeWithCurrentWeapon;
					drawWeapon(g.player.lastWeapon, animOffsetY);
				} else {
					animOffsetY = WeaponChangeTime - timeWithCurrentWeapon;
					drawWeapon(g.player.currentWeapon, animOffsetY);
				}
			} else {
				drawWeapon(g.player.currentWeapon, 0);
			}
		}
		/// <summary>
		/// A weapon without a case here is not drawn.
		/// </summary>
		static void drawWeapon(WeaponType weapon, int offsetY = 0)
		{
			switch (weapon) {
				case WeaponType.Gun:
					drawGun(offsetY);
					break;
				case WeaponType.Axe:
					drawAxe(offsetY);
					break;
				case WeaponType.Metralleta:
					drawMetralleta(offsetY);
					break;
				case WeaponType.Escopeta:
					drawEscopeta(offsetY);
					break;
				case WeaponType.MissileLauncher:
					drawMissileLauncher(offsetY);
					break;
			}
		}
		static int getCurrentWeaponDelayTime()
		{
			return weaponDelayTime[(int) g.player.currentWeapon];
		}
		/// <summary>
		/// Uses the same 500 ms window as draw, so firing stays blocked while the change animation
		/// plays.
		/// </summary>
		static bool isChangingWeapon()
		{
			if (g.tordeNoTime.totalMilis - g.player.currentWeaponUseStartTime < WeaponChangeTime)
				return true;

			return false;
		}
		static bool canFireWeapon()
		{
			if (isChangingWeapon())
				return false;

			if (g.tordeNoTime.totalMilis - startFireTime < getCurrentWeaponDelayTime())
				return false;

			return true;
		}
		public static bool isFiring()
		{
			return _isFiring;
		}
		/// <summary>
		/// A press blocked by the delay, not by a change, is buffered if it comes in the last
		/// quarter of the delay: with a 600 ms delay, a press after 450 ms fires once the delay
		/// ends.
		/// </summary>
		public static void fireWeapon()
		{
			if (!canFireWeapon()) {

				if (!isChangingWeapon()) {

					if (g.tordeNoTime.totalMilis - startFireTime > (3 * getCurrentWeaponDelayTime() / 4))
						fireAtEndOfSequence = true;
				}
				return;
			}

			AmmoType ammoType = getAmmoType(g.player.currentWeapon);
			int remainingBullets = g.player.getRemainingBullets(ammoType);
			// An empty weapon still resets startFireTime, so the click repeats at the fire rate,
			// but weaponShootFlag stays set and no damage follows.
			if (ammoType != AmmoType.None && remainingBullets <= 0) {
				startFireTime = g.tordeNoTime.totalMilis;
				Sound.playSfx(Sound.emptyWeapon1);
				return;
			}

			if (ammoType != AmmoType.None)
				g.player.consumeAmmo(ammoType, 1);

			// Runs after the round is spent, and only if infinite ammo was bought.
			if (g.cfg.infiniteAmmoPurchased)
				g.player.processInfAmmo();

			// Clearing the flag arms update to deal this shot's damage at the fire frame; the
			// missile launcher instead spawns its projectile below and has no damage case in
			// update.
			weaponShootFlag = false;
			startFireTime = g.tordeNoTime.totalMilis;
			fireAtEndOfSequence = false;

			switch (g.player.currentWeapon) {
				case WeaponType.Axe:
					Sound.playSfx(Sound.axe);
					break;
				case WeaponType.Gun:
					Sound.playSfx(Sound.gunshot);
					// Each weapon wakes waiting enemies within its own radius: 12 for the gun, 25
					// for the escopeta, 17 for the metralleta, 15 for missiles.
					SoundPropagation.awakeWaitingEnemiesBySound(g.player.position, 12f);
					break;
				case WeaponType.Escopeta:
					Sound.playSfx(Sound.escopeta);
					SoundPropagation.awakeWaitingEnemiesBySound(g.player.position, 25f);
					break;
				case WeaponType.Metralleta:
					Sound.playSfx(Sound.gunshot);
					SoundPropagation.awakeWaitingEnemiesBySound(g.player.position, 17f);
					break;
				case WeaponType.MissileLauncher:
					SoundPropagation.awakeWaitingEnemiesBySound(g.player.position, 15f);
					Sound.playSfx(Sound.llencamissils);
					VisibleBulletManager.addBullet(g.player, g.player.position, g.player.position + g.player.direction,
													5, BulletType.Missile);
					break;
			}
		}
		public static void update()
		{
			// Reset every call, so isFiring is true for one update per shot at most.
			_isFiring = false;
			updateSwayValue();
			
			// A buffered request is fired before animFrame is worked out, so the new startFireTime
			// is used this same frame.
			if (fireAtEndOfSequence && canFireWeapon()) {
				fireAtEndOfSequence = false;
				fireWeapon();
			}

			int ticksPerFrame;
			int nFrames;
			int fireFrame;
            switch (g.player.currentWeapon)	{
				case WeaponType.Axe:
					ticksPerFrame = 40;
					nFrames = 15;
					fireFrame = 3;
					break;
				case WeaponType.Gun:
					ticksPerFrame = 40;
					nFrames = 12;
					fireFrame = 2;
					break;
				case WeaponType.Escopeta:
					ticksPerFrame = 50;
					nFrames = WeaponRect.escopeta0.Length;
					fireFrame = 1;
					break;
				case WeaponType.Metralleta:
					ticksPerFrame = 30;
					nFrames = WeaponRect.metralleta0.Length;
					fireFrame = 1;
					break;
				case WeaponType.MissileLauncher:
					ticksPerFrame = 40;
					nFrames = WeaponRect.missileLauncher0.Length;
					fireFrame = 2;
					break;
				default:
					ticksPerFrame = 40;
					nFrames = 1;
					fireFrame = 2;
					break;
			}
			// Example: 90 ms after a gun shot, 90 / 40 gives frame 2, the gun's fire frame.
			animFrame = (g.tordeNoTime.totalMilis - startFireTime) / ticksPerFrame;

			//This may occur when there is a lag between the client and the server
			if (animFrame < 0 || animFrame >= nFrames)
				animFrame = 0;

			// The flag keeps damage from repeating on the frames after the fire frame; the gun
			// always passes true, so it has no spread.
			if (!weaponShootFlag) {

				if (animFrame >= fireFrame) {
					weaponShootFlag = true;
					_isFiring = true;

					switch (g.player.currentWeapon) {
						case WeaponType.Axe:
							axeDoDamage();
							break;
						case WeaponType.Gun:
							gunDoDamage(g.player, true, 5);
							break;
						case WeaponType.Escopeta:
							escopetaDoDamage(g.player, g.player.position, g.player.direction, 7, 5.0f);
							break;
						case WeaponType.Metralleta:
							metralletaDoDamage(g.player, g.player.position, g.player.direction, 5);
							break;
					}
				}
			}
			// The empty-weapon check runs first; then, if the axe is in hand, a ranged weapon that
			// has ammo is taken.
			changeWeaponWhenNoAmmo();
			changeWeaponWhenAmmo();
		}
		/// <summary>
		/// Gives -1 for weapons without ammo so that the == 0 checks never count them as empty.
		/// </summary>
		static int getWeaponAmmo(WeaponType weapon)
		{
			AmmoType t = getAmmoType(weapon);
			if (t == AmmoType.None)
				return -1;

			return g.player.getRemainingBullets(t);
		}
		/// <summary>
		/// Any nonzero ammo passes, including the -1 of ammo-free weapons, but the weapon must also
		/// be owned.
		/// </summary>
		static bool startUsingWeaponWhenHasWeaponAndAmmo(WeaponType weapon)
		{
			if (getWeaponAmmo(weapon) == 0)
				return false;
			if (!g.player.hasWeapon[(int)weapon])
				return false;

			startUsing(weapon);
			return true;
		}
		/// <summary>
		/// Runs every update, so the axe stays in hand only while no owned escopeta, metralleta or
		/// gun has ammo; that is also the order tried.
		/// </summary>
		static void changeWeaponWhenAmmo()
		{
			if (g.player.currentWeapon != WeaponType.Axe)
				return;
			if (startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Escopeta))
				return;
			if (startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Metralleta))
				return;
			if (startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Gun))
				return;
		}
		/// <summary>
		/// In rail mode the player gets one normal bullet and the gun instead of the axe.
		/// </summary>
		static void changeWeaponWhenNoAmmo()
		{
			if (getWeaponAmmo(g.player.currentWeapon) != 0)
				return;
			if (startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Escopeta))
				return;
			if (startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Metralleta))
				return;
			if (startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Gun))
				return;

			if (pcfg.railModeVersion) {
				g.player.addAmmo(AmmoType.NormalBullet, 1);
				startUsingWeaponWhenHasWeaponAndAmmo(WeaponType.Gun);
				return;
			}
			startUsing(WeaponType.Axe);
		}
		public static void drawChangeWeaponIngameMenu()
		{
			int x;
			int i;
			int xo;
			int yo;

			// The strip sits at y 96, or at 12 when adverts were bought off or the platform allows
			// none; getPointedWeaponIcon uses the same rule and the same 94-pixel spacing, so the
			// two must stay in step.
			int y = 96;
			
			if (g.cfg.noAdvertsPurchased)
				y = 12;

			if (!g.cfg.noAdvertsPurchased && !pcfg.platformAllowsAds)
				y = 12;

			Texture2D menuTexture = g.img.menuTexture;
			int xDrawWidth;
			int yDrawHeight;
			Color c;
			
			Rectangle r;
			
			// Slot i starts at x = 12 + 94i; slot 0 is always the map icon, and other slots show
			// only owned weapons with ammo above 0, with the current one brighter.
			for (i = 0; i < 6; i++) {
				x = 12 + i * 94;

				Rectangle weaponRect = MenuGfx.selectedWeapon3;
				c = new Color(255, 255, 255, 64);
				if (i == (int) g.player.currentWeapon) {
					weaponRect = MenuGfx.selectedWeapon1;
					c = new Color(255, 255, 255, 128);
				}
				if (i == 0)
					weaponRect = MenuGfx.mapIcon;
				else {
					if (!g.player.hasWeapon[i] || getWeaponAmmo((WeaponType)i) <= 0)
						continue;
				}

				r = new Rectangle(x, y, weaponRect.Width * 3 / 4, weaponRect.Height * 3 / 4);
				g.spriteBatch.Draw(menuTexture, r, weaponRect, c);
				
				//Draw weapon icon
				if (i == 0)
					continue;

				xDrawWidth = (int)(MenuGfx.weapon[i].Width * 0.6f);
				yDrawHeight = (int)(MenuGfx.weapon[i].Height * 0.6f);
				// Centres the icon, drawn at 0.6 scale, over the background drawn at 3/4 scale,
				// then moves it 4 px up and left.
				xo = (xDrawWidth - r.Width) / 2;
				yo = (yDrawHeight - r.Height) / 2;

				Rectangle weaponIconRect = new Rectangle(x - xo - 4, y - yo - 4, xDrawWidth, yDrawHeight);
				g.spriteBatch.Draw(menuTexture, weaponIconRect, MenuGfx.weapon[i], Color.White);
			}
		}
		#endregion

		#region Weapon damage

		/// <summary>
		/// Casts one hitscan ray, turned by a random angle of up to ±accuracyDispersion degrees,
		/// and applies baseDamage times a random factor from randBetween(2, 6).
		/// </summary>
		static void doSingleDamageShot(object shooter, Vector2 pos, Vector2 dir, float accuracyDispersion = 1.0f, float baseDamage = 5)
		{
			const float heightMultiplier = 0.75f;
			const float bodyMidHeight = 0.62f;

			object receiver;
			float distance, height;

			float angle = 0;
			float receivedDamage = baseDamage * Snippets.cpp.randBetween(2, 6);
			
			if (accuracyDispersion != 0) {
				angle = MathHelper.ToRadians(Snippets.cpp.fRandBetween(-accuracyDispersion, accuracyDispersion));
				dir = GTools.rotate2DAngle(dir, angle);
			}

			Vector2 hitPoint = RayCast.throwRay(pos, dir, out receiver,
				RayCastFlags.RayCharacter | RayCastFlags.RayWall | RayCastFlags.RayDoor, shooter);

			// for calculating the height between 0 and 1
			distance = Vector2.Distance(hitPoint, pos);
			// Estimates the height at which the shot hits from camera height and pitch: an enemy
			// or MPPlayer hit outside 0 to 0.75 (0 to 0.62 for hostages) returns without damage.
			height = g.gameCamera.height + distance * g.invertedCameraMatrix.Forward.Y; 

			if (receiver != g.player) {
				//The player has no blood
				if (receiver is GenericEnemy || receiver is MPPlayer) {

					if (receiver is HostageEnemy) {
						if (height < 0 || height > bodyMidHeight)
							return;
					} else {
						if (height < 0 || height > heightMultiplier)
							return;
					}

					int count = 1;
					if (g.cfg.extraBlood)
						count = Snippets.cpp.randBetween(2, 7);
					
					// A player shot with the escopeta in hand always emits 4 blood tries, each
					// with a 75% chance.
					if (shooter is Player && g.player.currentWeapon == WeaponType.Escopeta)
						count = 4;
					if (count < 1)
						count = 1;
					for (int z = 0; z < count; z++) {
						if (Snippets.cpp.chance(75))
							ParticleManager.emitParticle(ParticleType.Blood, hitPoint, height);
					}
				}
				// Smoke is emitted for every receiver except the local player, including walls and
				// no hit at all.
				ParticleManager.emitParticle(ParticleType.GunshotSmoke, hitPoint, height);
			}

			IReceiveDamage dagReceiver = receiver as IReceiveDamage;
			if (dagReceiver == null)
				return;

			if (receiver is IngameThing) {
				IngameThing iTh = (IngameThing)receiver;
				// Only IngameThing receivers get the angle-dependent damage multiplier.
				receivedDamage *= GTools.calculateReceivedDamageMultiplierDependingOnAngle(iTh, hitPoint, dir);
			}

			// A shooter that is not an IngameLiveThing is passed on as null.
			var shooterr = shooter as IngameLiveThing;

			dagReceiver.receiveDamage(hitPoint, shooterr, receivedDamage);
		}
		/// <summary>
		/// A short melee ray without doors in its flags: a flat 15 to 35 damage with no height
		/// check, and blood at a fixed height of 0.7.
		/// </summary>
		static void axeDoDamage()
		{
			object receiver;
			float receivedDamage;

			Vector2 pos = g.player.position;
			Vector2 dir = g.player.direction;

			Vector2 collisionPoint = RayCast.throwRay(pos, dir, out receiver, RayCastFlags.RayCharacter | RayCastFlags.RayWall,
				g.player, MeleeWeaponMaxDistance);

			IReceiveDamage receiverr = receiver as IReceiveDamage;
			if (receiverr == null)
				return;
			receivedDamage = Snippets.cpp.randBetween(15, 35);

			receiverr.receiveDamage(collisionPoint, g.player, receivedDamage);
			ParticleManager.emitParticle(ParticleType.Blood, collisionPoint, 0.7f);
		}
		/// <summary>
		/// Position and direction always come from g.player, whoever the shooter is.
		/// </summary>
		public static void gunDoDamage(object shooter, bool isFirstShotInRow, float baseDamage)
		{
			float accuracyDispersion = 0;
			if (!isFirstShotInRow)
				accuracyDispersion = 0.6f;

			Vector2 pos = g.player.position;
			Vector2 dir = g.player.direction;

			doSingleDamageShot(shooter, pos, dir, accuracyDispersion, baseDamage);
		}

		public static void metralletaDoDamage(object shooter, Vector2 pos, Vector2 dir, float baseDamage, float dispersion = 2.3f)
		{
			doSingleDamageShot(shooter, pos, dir, dispersion, baseDamage);
		}

		/// <summary>
		/// For the player, the first nSubShots / 2 pellets spread 2 degrees and the rest 5: with 7
		/// pellets that is 3 tight and 4 wide; other shooters use 5 for all.
		/// </summary>
		public static void escopetaDoDamage(object shooter, Vector2 pos, Vector2 dir, int nSubShots, float baseDamage)
		{
			int i;
			float dispersion = 5;

			if (shooter == g.player) {

				// las primeras al centro si o si
				for (i = 0; i < nSubShots / 2; i++)
					doSingleDamageShot(shooter, pos, dir, dispersion / 2.5f, baseDamage);

				if (i < nSubShots)
					for (; i < nSubShots; i++)
						doSingleDamageShot(shooter, pos, dir, dispersion, baseDamage);

			} else {
				for (i = 0; i < nSubShots; i++)
					doSingleDamageShot(shooter, pos, dir, dispersion, baseDamage);
			}
		}
		#endregion

		/// <summary>
		/// Finds the strip slot under a screen point: slot = (x - 12) / 94, truncated. Slot 0 opens
		/// the map and returns -1; otherwise the slot is returned only if it is an owned weapon
		/// with ammo above 0, the same rule the strip uses to show it.
		/// </summary>
		public static int getPointedWeaponIcon(Vector2 pos)
		{
			int weaponIconY = 96;
			
			if (g.cfg.noAdvertsPurchased || !pcfg.platformAllowsAds)
				weaponIconY = 12;

			//Cuadrito de siempre a 96
			if (pos.Y < weaponIconY || pos.Y > weaponIconY + MenuGfx.selectedWeapon1.Height * 3/4)
					return -1;

			pos.X -= 12;
			
			pos.X /= 94;

			int weaponIconNumber = (int)pos.X;

			if (weaponIconNumber == 0) {
				Sound.playSfx(Sound.accept);
				GameMap.initPosition(g.player.position);
				g.partida.ingameMenu = IngameMenuType.Map;
				return -1;
			}

			if (weaponIconNumber < 1 || weaponIconNumber >= g.player.hasWeapon.Count())
				return -1;

			if (g.player.hasWeapon[weaponIconNumber]) {
				if (getWeaponAmmo((WeaponType)weaponIconNumber) > 0)
					return weaponIconNumber;
			}

			return -1;
		}
	}
}
