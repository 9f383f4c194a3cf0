/*
 * Moves currentPosition toward a target over a set time, eased by InterpolatorFunc.fastStartStep;
 * a new target starts from the current position, so changing target mid-move causes no jump.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
	class VectorInterpolator
	{
		public Vector2 currentPosition = new Vector2(0, 0);
		
		private Vector2 targetPosition = new Vector2(0, 0);
		private Vector2 startPosition = new Vector2(0, 0);
		private double currentTime = 0.0;
		private double totalTime;
				
		public void setNewTargetD(Vector2 newPos, double totalTime)
		{
			startPosition = currentPosition;
			targetPosition = newPos;
			currentTime = 0;
			this.totalTime = totalTime;
		}
		
		public bool isAtTarget()
		{
			return (currentPosition == targetPosition);
		}
		
		public Vector2 getTarget()
		{
			return targetPosition;
		}
		
		public void updateD(double secondsThisFrame)
		{
			currentTime += secondsThisFrame;
			// Snapping exactly to the target lets the exact comparison in isAtTarget become true.
			// With totalTime 0.5 and 0.25 s elapsed, fastStartStep gets 0.5.
			if (currentTime >= totalTime)
			{
				currentPosition = targetPosition;
				return;
			}
			
			float t = InterpolatorFunc.fastStartStep((float)(currentTime / totalTime));
			float x, y;
			x = Lerp.lerp(startPosition.X, targetPosition.X, t);
			y = Lerp.lerp(startPosition.Y, targetPosition.Y, t);
			currentPosition = new Vector2(x, y);	
		}
	}
}
