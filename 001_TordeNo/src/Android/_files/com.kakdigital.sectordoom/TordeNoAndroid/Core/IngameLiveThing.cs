/*
 * Base types for things in the game world: IngameThing holds position, direction and collision
 * radius. IngameLiveThing adds hit points and armor, with a damage rule in which armor absorbs
 * part of each hit and is worn down by the part it absorbs.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    public class IngameLiveThing : IngameThing
    {
        //status
        public float hp = 100;
        public float armor = 0;

        protected float getArmorDamageMultiplier()
        {
            // Armor of 0 takes full damage and armor of 200 or more takes a quarter; 100 armor
            // gives a multiplier of 0.625.
            float ivolve = armor / 200f;
            return Tools.lerpWithSaturation(1f, 0.25f, ivolve);
        }

        //usage: la vida jugador/enemigo se reduce aplicando este factor, la armadura tambien
        protected float genericReceiveDamage(float damage)
        {
            float mult = getArmorDamageMultiplier();

            // For example, 40 damage against 100 armor removes 25 hp and 15 armor. Both values are
            // clamped at zero, and only the hp loss is returned.
            float hpReduction = damage * mult;
            hp -= hpReduction;
            armor -= (damage) * (1-mult);
            if (armor < 0) armor = 0;
            if (hp < 0) hp = 0;
                
            
            return hpReduction;
        }

        protected float distanceSquareTo(IngameLiveThing other)
        {
            // Squared distance avoids a square root when comparing distances.
            return (other.position.X - position.X) * (other.position.X - position.X) + (other.position.Y - position.Y) * (other.position.Y - position.Y);
        }
    }

    public class IngameThing
    {
        public RectangleF getGamePosition()
        {
            // Axis-aligned box centred on position with sides of 2 × radii.
            return new RectangleF
            {
                x = this.position.X - this.radii,
                y = this.position.Y - this.radii,
                width = this.radii * 2f,
                height = this.radii * 2f
            };
        }

        public Vector2 _position;
        public Vector2 position
        {
            get
            {
                return this._position;
            }
            set
            {
                // A value whose X is NaN is ignored and the previous position is kept.
                if (float.IsNaN(value.X))
                    return;
                this._position = value;
            }
        }

        public Vector2 direction;
        public float graphicalRotation;
        public float radii = 0.2f;        
        public Vector2 lastPosition;
        public Vector2 initialPosition;
        public Vector2 deltaPosition;
    }
}
