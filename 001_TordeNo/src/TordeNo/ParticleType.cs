/*
 * Particle kinds, numbered 0 to 5 in declaration order.
 */
namespace TordeNo
{
	public enum ParticleType
	{
		Smoke1,
		RedSmoke,
		GunshotSmoke,
		Explosion1,
		Blood,
		FireFlash
	}
}
