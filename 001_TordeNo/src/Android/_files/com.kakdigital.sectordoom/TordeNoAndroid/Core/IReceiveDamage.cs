/*
 * Takes damage at a hit position from an attacker; returns a float.
 */
using Microsoft.Xna.Framework;

namespace TordeNo
{
    public interface IReceiveDamage
    {
        float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage);
    }
}
