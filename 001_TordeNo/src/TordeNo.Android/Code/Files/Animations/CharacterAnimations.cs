/*
 * Builds and stores a character's animations in a grid of 8 orientations by 6 types, filled from a
 * MultiTexturePack. setupAnimation fills in its frame pattern with 0, 1, 2 and so on, stopping at
 * the first name the pack lacks. Each frame gets an offset that aligns its bottom centre with the
 * base frame's. texPack, initializeAnimations and baseFrame[0] must all be set before
 * setupAnimation.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    public class CharacterAnimations
	{
		Animation[,] anim;
        public MultiTexturePack texPack;
		
        /// <summary>
        /// Holds one name per orientation, but the offset calculation only reads index 0.
        /// </summary>
        string[] baseFrame = new string[8];
        
        public void initializeAnimations()
        {
            anim = new Animation[8, 6];
        }

        #region texture handling

        public void setBaseFrame(Orientation orientation, string animName)
        {
            baseFrame[(int)orientation] = animName;
        }

		public Animation setupAnimation(AnimationType animType, Orientation orientation, string preformattedString, float totalAnimationTime, bool loopAnim = false)
		{
            // Overwrites any animation already stored for this orientation and type.
            anim[(int)orientation, (int)animType] = new Animation();
			Animation a = anim[(int)orientation, (int)animType];

			a.type = animType;
			a.orientation = orientation;
            a.initializeFrameList();
            a.loopAnim = loopAnim;

            int nFrame = 0;

			while (true)
			{
                // The pattern "front_walk_{0}.png" gives front_walk_0.png, front_walk_1.png and so
                // on. Numbers after a gap are never reached. If frame 0 is missing, the animation
                // has no frames and a frame time of 1000.
                string name = string.Format(preformattedString, nFrame);
                Vector2 o;
                var src = getSourceRectangleByName(name, out o);
				if (src != null)
					a.addFrame(src,o);
				else
					break;
				nFrame ++;
			}
            a.setAnimationTime(totalAnimationTime);
            return a;
		}
        #endregion texture handling

		public AnimationFrame getFrame(AnimationType animType, Orientation orientation, int nFrame)
		{
			// Indexes the slot directly, so the orientation and type must have been set up.
			return anim[(int)orientation,(int)animType].getFrame(nFrame);
		}

		public Animation getAnimation(AnimationType animType, Orientation orientation)
		{
			return anim[(int)orientation, (int)animType];
		}

        public int getNumOrientations(AnimationType animType)
        {
            int numOrientations = 0;
            // Counts the orientations whose slot for this type holds an animation.
            for(int i = 0; i < 8; i++)
            {
                if (anim[i, (int)animType] != null)
                    numOrientations++;
            }
            return numOrientations;
        }

        #region setup
        AtlasInfo getSourceRectangle(out Vector2 offsetAdjust)
		{
			// Picks a frame from the clock at one frame per 200 ms, cycling 0 to 6. For example,
			// 1450 ms gives 7 % 7 = 0, and 1250 ms gives 6.
			int somevar3 = g.tordeNoTime.totalMilis;
			somevar3 = somevar3/200;
			somevar3 = somevar3%7;

			string framename = string.Format("front_walk_{0}.png", somevar3);
            return getSourceRectangleByName(framename, out offsetAdjust);
		}


        AtlasInfo getSourceRectangleByName(string name, out Vector2 offsetAdjust)
        {
            var a = texPack.getAtlasInfoByName(name);
            if (a == null)
            {
                offsetAdjust = Vector2.Zero;
                return (null);
            }

            // The base frame is always that of orientation index 0, and that name must exist in
            // the pack.
            var b = texPack.getAtlasInfoByName(baseFrame[0]);
            // The anchor is the bottom centre, located at originalRect.X + rect.Width/2 and
            // originalRect.Y + rect.Height. A base frame at (10,0) with size 40x60 anchors at
            // (30,60). A frame at (14,2) with size 40x60 anchors at (34,62), which gives an offset
            // of (4,2).
            var baseRectCenter = new Vector2(b.originalRect.X + (b.rect.Width / 2), b.originalRect.Y + b.rect.Height);
            offsetAdjust = new Vector2((a.originalRect.X + a.rect.Width / 2) - baseRectCenter.X, (a.originalRect.Y + a.rect.Height) - baseRectCenter.Y);

            return a;
        }
        #endregion
    }
}
