/*
 * Holds one animation: a list of atlas regions with offsets for a single type and orientation,
 * sharing one per-frame duration. initializeFrameList must run before addFrame. setAnimationTime
 * must follow the last addFrame, because it divides the total time by the number of frames present
 * at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;
using Snippets;

namespace TordeNo
{
	[DebuggerDisplay("rect={info.rect} offset={offset}")]
	public class AnimationFrame
	{
        public AtlasInfo info;
        public Vector2 offset;
    }
    
    [DebuggerDisplay("{type}:{orientation} {frameListFrames} frames")]
	public class Animation
	{
		public AnimationType type;
		public Orientation orientation;
		List<AnimationFrame> frameList;
		/// <summary>
		/// Milliseconds for the whole animation; stays 1 until setAnimationTime is called.
		/// </summary>
		int animationTime = 1;
		int frameTime;
        public bool loopAnim;

        int frameListFrames
        {
            get
            {
                return frameList != null ? frameList.Count() : 0;
            }
        }

        public void initializeFrameList()
        {
            frameList = new List<AnimationFrame>();
        }

		public void setAnimationTime(float time)
		{
            // Seconds become milliseconds. For example, 0.7 s over 7 frames gives 700 ms and 100
            // ms per frame. Integer division means 1.0 s over 3 frames gives 333 ms.
            animationTime = (int)(time * 1000);

			if (frameList != null && frameList.Count() > 0)
				frameTime = animationTime / frameList.Count();
			else
				frameTime = 1000; //arbitrario, porque tem que haver um valor aqui..	
		}

		public void addFrame(AtlasInfo info, Vector2 offset)
		{
			AnimationFrame f = new AnimationFrame();
			f.info = info;
            f.offset = offset;
			frameList.Add(f);
		}

        public AnimationFrame getFrame(int nFrame)
        {
            // An out-of-range index returns null instead of throwing.
            if (nFrame < 0 || nFrame >= frameList.Count())
                return null;

			return frameList[nFrame];
		}

		public int getNumFrames()
		{
			return frameList.Count();
		}

		/// <summary>
		/// The index is ignored, because every frame has the same duration.
		/// </summary>
		public int getFrameTime(int nFrame)
		{
			return frameTime;
		}
	}
}
