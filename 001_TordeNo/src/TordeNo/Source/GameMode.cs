/*
 * Enumerates the two game modes, score rush and time attack.
 */
namespace TordeNo
{
    enum GameMode
    {
			ScoreRush,
			TimeAttack
    }
}
