/*
 * Enumerates particle effect kinds: one classic effect and three debris variants.
 */
namespace TordeNo
{
    internal enum EffectType
    {
        ClassicEffect,
        Debris1,
        Debris2,
        Debris3
    }
}
