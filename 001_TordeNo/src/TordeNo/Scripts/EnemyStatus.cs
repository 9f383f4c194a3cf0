/*
 * Enemy states, from Waiting and Appearing to Dead, plus Invalid.
 */
namespace TordeNo
{
	public enum EnemyStatus
	{
		Waiting,
		Appearing,
		TargetingGameObject,
		TargetingPosition,
		MeleeAttack,
		ReceiveHit,
		Dead,
		Disappearing,
		PendingEnemy,
		Invalid
	}
}
