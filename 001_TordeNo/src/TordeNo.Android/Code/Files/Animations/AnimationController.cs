/*
 * Plays a character's animations. It tracks the current type, the frame index and the milliseconds
 * spent on that frame. update measures time against the Front orientation's animation, then either
 * loops or holds the last frame and raises the ended flag. getCurrentFrame reads that same frame
 * index from whichever orientation is asked for. setCharacterAnimations must be called before
 * update or any frame query.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	public class AnimationController
	{
		public CharacterAnimations anims;
		private AnimationType currentAnimationType;
		private int currentFrame;
		private int currentFrameTime;
        private bool animationEnded;

		public void setCharacterAnimations(CharacterAnimations _anims)
		{
			anims = _anims;
		}

		public void setAnimation(AnimationType animType, bool forceStartAnimation = false)
		{
			// Asking again for the current type without forcing keeps the frame position, so
			// calling this every tick does not restart the animation. The ended flag is cleared in
			// both cases, and currentFrameTime is never reset here.
			if(currentAnimationType != animType || forceStartAnimation)
			{
                currentAnimationType = animType;
                currentFrame = 0;
			}

            animationEnded = false;
        }

        public void setAnimationToFinish()
        {
            // The Front orientation is the reference for frame counts and timing for all
            // orientations.
            Animation anim = anims.getAnimation(currentAnimationType, Orientation.Front);

            if (anim == null)
                return;

            // Jumps to the last frame. For a non-looping animation, the ended flag is set once
            // that frame's time runs out.
            currentFrame = anim.getNumFrames() - 1;        
        }

		public AnimationType getAnimation()
		{
            return currentAnimationType;
        }

        public int getAnimationOrientations(AnimationType anim)
        {
            return anims.getNumOrientations(anim);
        }
				
		public void update(TordeNoTime kgt)
		{
			// Accumulates milliseconds; for example, a 0.016 s frame adds 16.
			currentFrameTime += (int)(kgt.secondsThisFrame*1000);

            Animation anim = anims.getAnimation(currentAnimationType, Orientation.Front);
            
            if (anim == null)
                return;

			int tempMaxFrameTime = anim.getFrameTime(currentFrame);
            
			if (currentFrameTime >= tempMaxFrameTime)
			{	
					// Leftover time is discarded and at most one frame is advanced per update, so
					// a 250 ms update with a 100 ms frame time moves only one frame.
					currentFrame ++;
					currentFrameTime = 0;

					// Past the end, a looping animation returns to frame 0; otherwise it stays on
					// the last frame.
					if (currentFrame >= anim.getNumFrames())
					{
                        if (anim.loopAnim)
                        {
                            currentFrame = 0;
                        }
                        else
                        {
                            currentFrame = anim.getNumFrames() - 1;
                            animationEnded = true;
                        }
                    }
			}			
		}

        public int getCurrentFrameNumber()
        {
            return currentFrame;
        }

        public AnimationFrame getCurrentFrame(Orientation orientation = Orientation.Front)
        {
            // The Front-based index is applied to the requested orientation, so that orientation
            // must have been set up with at least as many frames.
            return anims.getFrame(currentAnimationType, orientation, currentFrame);
        }

        public bool isAnimationFinished()
        {
            return animationEnded;
		}

        public AnimationType getAnimationType()
        {
            return currentAnimationType;
        }
	}
}
