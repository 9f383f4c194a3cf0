/*
 * Holds the player's inventory (keys, ammo per type, owned weapons) and turns incoming hits into
 * health loss. Damage is scaled by game mode, difficulty and purchases, and a hit also drives
 * screen tint, sounds, vibration and kill reporting. The inventory arrays are public and
 * serialisable, while the difficulty tables and the murderer reference are excluded from XML. Ammo
 * methods index ammoInfo by the AmmoType value, so each type used needs a slot created in
 * initializeAmmo. Price and PriceManager give coin costs for health and armor purchases.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using Snippets;

namespace TordeNo
{
	[XmlInclude(typeof(IngameLiveThing))]
	public class Player : IngameLiveThing, IReceiveDamage
	{
		public WeaponType lastWeapon = WeaponType.Gun;
		public WeaponType currentWeapon = WeaponType.Gun;
		public int currentWeaponUseStartTime;

		public bool[] keys = new bool[3];
		public AmmoInfo[] ammoInfo = new AmmoInfo[8];
		public bool[] hasWeapon = new bool[16];

		/// <summary>
		/// Damage multipliers indexed by g.partida.dificultat, so difficulty must be 0 to 4. The
		/// _RS table replaces this one in rail mode.
		/// </summary>
		[XmlIgnore]
		float[] DamageAmountPerDiff = new float[] {
			0.25f, 0.35f, 0.65f, 0.85f, 1.1f
		};

		[XmlIgnore]
		float[] DamageAmountPerDiff_RS = new float[] {
			0.15f, 0.2f, 0.35f, 0.5f, 0.75f
		};


		[XmlIgnore]
		public IngameLiveThing murderer;

		public Player()
		{
			initializeAmmo();
		}

		/// <summary>
		/// Ignores the hit and returns 0 when the player is already dead, the level is being left,
		/// or invulnerability is active. Otherwise damage is scaled step by step: 20 damage at
		/// difficulty 2 becomes 20 * 0.65 = 13, and 6.5 if half damage was purchased for this
		/// level. Offline, on city 0 level 0 below difficulty 4, it is first divided by 4.
		/// </summary>
		public float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage)
		{
			if (hp <= 0.0f)
				return 0.0f;

			if (g.partida.exitingLevel)
				return 0.0f;

			if (g.partida.invulnerableTime > 0)
				return 0.0f;

			if (!g.partida.onlineGame)
			{
				if (g.partida.nCity == 0 && g.partida.nLevel == 0 && g.partida.dificultat < 4)
				{
					damage /= 4.0f;
				}
			}


			var damageAdjustment = DamageAmountPerDiff;
			if (pcfg.railModeVersion)
				damageAdjustment = DamageAmountPerDiff_RS;

			damage *= damageAdjustment[g.partida.dificultat];


			if ((g.progress.getLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel) & (int)LevelFlags.HalfDamagePurchased) > 0)
				damage *= 0.5f;

			// The value returned by genericReceiveDamage, not the requested damage, drives the
			// tint, sounds, vibration and the return value.
			float frealdamage = this.genericReceiveDamage(damage);
			g.partida.redScreenTint += frealdamage * 4;
			// Any hit that gets this far leaves a tint of at least 48, even one whose real damage
			// is zero.
			if (g.partida.redScreenTint < 48)
				g.partida.redScreenTint = 48;

			if (hp <= 0.0f)
			{
				murderer = attacker;
				Sound.playSfx(Sound.playerDead);
				g.playerLog.addToLog("dead", null, null);



				// A kill is confirmed and broadcast only when the killer is another online player,
				// not this client's own ID.
				if (murderer as MPPlayer != null)
				{
					var pl = murderer as MPPlayer;
					if (pl.id != g.cfg.onlineID)
					{
						g.multiplayer.confirmKill(pl.id);
						g.multiplayer.broadcastKill(pl.id);
					}
				}

			}
			else
			{
				if (frealdamage > 5)
				{
					Sound.playSfx(Sound.playerGrunt);
				}
			}

			if (g.cfg.vibration)
			{
				// Starts at 0.3 and grows by 0.01 per point of damage, capped at 0.6: 10 damage
				// gives 0.4, and 30 or more gives 0.6.
				float vibrateAmount = 0.3f + frealdamage * 0.01f;
				if (vibrateAmount > 0.6f)
					vibrateAmount = 0.6f;
				VibrationManager.addVibration(250, vibrateAmount, 1.0f);
			}

			return frealdamage;
		}

		//Key-related functions

		public void getKey(int nKey)
		{
			this.keys[nKey] = true;
		}

		public bool hasKey(int nKey)
		{
			return this.keys[nKey];
		}

		//Ammo-related functions

		public void initializeAmmo()
		{
			//No mires si ja les has alocatat abans
			ammoInfo = new AmmoInfo[8];

			// Slots 0 to 3 are created and only slot 0 is given an amount here; slots 4 to 7 stay
			// null.
			ammoInfo[0] = new AmmoInfo(AmmoType.NormalBullet);
			ammoInfo[0].amount = 10;

			ammoInfo[1] = new AmmoInfo(AmmoType.EscopetaBullet);

			ammoInfo[2] = new AmmoInfo(AmmoType.MissileBullet);

			ammoInfo[3] = new AmmoInfo(AmmoType.CellBullet);


			//Important! Atencio amb fer servir Array.Copy! Primer copia's l'array destí i després
			//li assigna, 0s i no un array nou
			hasWeapon = new bool[16];
			// A new player owns weapons 0 and 1 only.
			hasWeapon[0] = true;
			hasWeapon[1] = true;
		}

		/// <summary>
		/// Grants weapons 0 to 4 and sets each existing ammo slot among the first five to 99. It
		/// then raises normal bullets to 999, above the 200 cap that getMaxBullets gives.
		/// </summary>
		public void processInfAmmo()
		{
			// give weapons
			for (int a = 0; a < 5; a++)
			{
				hasWeapon[a] = true;
				if (ammoInfo[a] != null)
					ammoInfo[a].amount = 99;
			}

			ammoInfo[(int)AmmoType.NormalBullet].amount = 999;

		}

		public int getRemainingBullets(AmmoType type)
		{
			if (type == AmmoType.None) return 0;

			return ammoInfo[(int)type].amount;
		}

		/// <summary>
		/// mul is fixed at 1, so the caps are 200, 50, 20 and 200 for the listed types, and
		/// unlisted types get 100.
		/// </summary>
		public int getMaxBullets(AmmoType type)
		{
			int mul = 1;
			switch (type)
			{
				case AmmoType.None:
					return 0;

				case AmmoType.NormalBullet:
					return 200 * mul;

				case AmmoType.EscopetaBullet:
					return 50 * mul;

				case AmmoType.MissileBullet:
					return 20 * mul;

				case AmmoType.CellBullet:
					return 200 * mul;

				default:
					return 100;
			}
		}

		public void consumeAmmo(AmmoType type, int amount)
		{
			// Clamped at 0, so spending more than is left empties the slot instead of going
			// negative.
			ammoInfo[(int)type].amount -= amount;

			//Per si de cas
			if (ammoInfo[(int)type].amount < 0)
				ammoInfo[(int)type].amount = 0;
		}

		public void addAmmo(AmmoType type, int amount)
		{
			// Clamped to the type's cap, so 190 normal bullets plus 20 ends at 200.
			ammoInfo[(int)type].amount += amount;

			//..i evita pillar mes municio del normal
			if (ammoInfo[(int)type].amount > getMaxBullets(type))
				ammoInfo[(int)type].amount = getMaxBullets(type);
		}

		/// <summary>
		/// Unlike addAmmo, no clamp is applied here.
		/// </summary>
		public void setAmmo(AmmoType type, int amount)
		{
			ammoInfo[(int)type].amount = amount;
		}

		/// <summary>
		/// Writes only an empty player block: the opening tag, an indent in and out, and the
		/// closing tag.
		/// </summary>
		public void saveTombstone(KMLWriter kml)
		{
			kml.writeProperty("player");
			kml.incTabLevel();

			kml.decTabLevel();
			kml.writeProperty("/player");
		}
	}

	class Price
	{
		public int coins;
		public int cash;

		public Price(int _coins, int _cash)
		{
			coins = _coins;
			cash = _cash;
		}

		public Price(int _coins)
		{
			coins = _coins;
			cash = 0;
		}
	}

	static class PriceManager
	{
		/// <summary>
		/// Health costs a flat 10 coins whatever the current value.
		/// </summary>
		static public Price get25HealthPrice(float currentHealth)
		{
			return new Price(10, 0);

		}

		static public Price get25ArmorPrice(float currentArmor)
		{
			// The cost rises by 2 coins per 25 armor already held: at 50 armor it is 10 + 2 * 50 /
			// 25 = 14 coins.
			return new Price((int)(10 + 2 * currentArmor / 25.0f), 0);
		}
	}
}
