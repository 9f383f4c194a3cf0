/*
 * Draws a texture region that has been cut into a three-by-three grid of source rectangles, so it
 * can fill a target rectangle of any size. The corners keep their source size times texScale, the
 * edge cells stretch along one axis and the centre stretches along both. The static helper works
 * out the nine cells from two cut positions on each axis. The constructor then shifts those cells
 * by basePosition inside the texture, and draw maps each cell onto its screen area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	class NineWayButton
	{
		Rectangle[] rects;
		Texture2D tex;
	
		public bool horizontalLimitIsTiled;
		public bool verticalLimitIsTiled;

		/// <summary>
		/// Cells are stored row by row: 0 to 2 are the top row, 3 to 5 the middle and 6 to 8 the
		/// bottom. A negative second cut is counted back from the far edge. For example, width 30,
		/// x1Cut 8 and x2Cut -8 give x2Cut 22, so the columns are 8, 14 and 8 wide.
		/// </summary>
		public static Rectangle[] createRectanglesFromCuttingPositions(int x1Cut, int x2Cut, int y1Cut, int y2Cut,int width, int height)
		{
			Rectangle[] rects = new Rectangle[9];

			if(x2Cut<0)
				x2Cut=width+x2Cut;

			if(y2Cut<0)
				y2Cut=height+y2Cut;
			
			rects[0].X=0;
			rects[3].X=0;
			rects[6].X=0;
			rects[1].X=x1Cut;
			rects[4].X=x1Cut;
			rects[7].X=x1Cut;
			rects[2].X=x2Cut;
			rects[5].X=x2Cut;
			rects[8].X=x2Cut;
	
			rects[0].Y=0;
			rects[1].Y=0;
			rects[2].Y=0;
			rects[3].Y=y1Cut;
			rects[4].Y=y1Cut;
			rects[5].Y=y1Cut;
			rects[6].Y=y2Cut;
			rects[7].Y=y2Cut;
			rects[8].Y=y2Cut;
			
			rects[0].Width=x1Cut;
			rects[3].Width=x1Cut;
			rects[6].Width=x1Cut;
			rects[1].Width=x2Cut-x1Cut;
			rects[4].Width=x2Cut-x1Cut;
			rects[7].Width=x2Cut-x1Cut;
			rects[2].Width=width-x2Cut;
			rects[5].Width=width-x2Cut;
			rects[8].Width=width-x2Cut;
			
			rects[0].Height=y1Cut;
			rects[1].Height=y1Cut;
			rects[2].Height=y1Cut;
			rects[3].Height=y2Cut-y1Cut;
			rects[4].Height=y2Cut-y1Cut;
			rects[5].Height=y2Cut-y1Cut;
			rects[6].Height=height-y2Cut;
			rects[7].Height=height-y2Cut;
			rects[8].Height=height-y2Cut;
			
			
			return rects;
		}

		/// <summary>
		/// rectangleArray needs at least nine entries. Each cell is shifted by basePosition so that
		/// it addresses the right sub-region of tex.
		/// </summary>
		public NineWayButton(Texture2D tex, Rectangle basePosition,Rectangle[] rectangleArray)
		{
			this.tex=tex;
			this.rects=new Rectangle[9];

			for(int i=0;i<rects.Length;++i)
			{
				rects[i]=new Rectangle();
				rects[i].X=basePosition.X+rectangleArray[i].X;
				rects[i].Y=basePosition.Y+rectangleArray[i].Y;
				rects[i].Width=rectangleArray[i].Width;
				rects[i].Height=rectangleArray[i].Height;
			}
		}
		
		void drawUnresizablePart(SpriteBatch batch, int x, int y, int part, Color color, float texScale)
		{
			Rectangle rect=rects[part];
			Rectangle target=new Rectangle(x,y,rect.Width,rect.Height);
			
			// Parts 2 and 8 are anchored by their right edge and parts 6 and 8 by their bottom
			// edge, so x and y give the far corner.
			if(part==2 || part==8)
				target.X-=(int)(rect.Width*texScale);
			
			if(part==6 || part==8)
				target.Y-=(int)(rect.Height*texScale);
			
			target.Width=(int)(target.Width*texScale);
			target.Height=(int)(target.Height*texScale);
			
			batch.Draw(tex,target,rect,color);
		}
		
		void drawResizablePart(SpriteBatch batch, float x, float y, float w, float h, int part, Color color)
		{
			Rectangle rect=rects[part];
		
			if(rect.Width<=0 || rect.Height<=0)
				return;
			
			Rectangle target=new Rectangle((int)x,(int)y,(int)w,(int)h);
			
			batch.Draw(tex,target,rect,color);
		}
		
		void drawResizablePartTiled(SpriteBatch batch, int x, int y, int w, int h, int part, Color color)
		{
			Rectangle rect=rects[part];
			
			if(rect.Width<=0 || rect.Height<=0)
				return;
			
			// Whole source-sized copies are laid out from the top-left. The last row or column can
			// run past x+w or y+h.
			for(int i=y;i<y+h;i+=rect.Height)
			for(int j=x;j<x+w;j+=rect.Width)
			{
				Rectangle target=new Rectangle(j,i,rect.Width,rect.Height);
				batch.Draw(tex,target,rect,color);
			}
		}
		
		void drawPart(SpriteBatch batch, int x1, int y1, int x2, int y2, int part, Color color)
		{
			Rectangle rect=rects[part];
			
			Rectangle target=new Rectangle(x1,y1,x2-x1,y2-y1);
			
			// Source cells with no width or height, such as when a cut is 0, are skipped instead
			// of drawn.
			if(rect.Width<=0 || rect.Height<=0)
				return;

			batch.Draw(tex,target,rect,color);
		}

		public void draw(SpriteBatch batch, Rectangle rect, Color color, float texScale=1)
		{
			draw(batch,rect.X,rect.Y,rect.Width,rect.Height,color,texScale);
		}
		
		/// <summary>
		/// The p1 to p4 values mark the outer and inner boundaries on each axis. For example, x
		/// 100, width 50, corner widths 8 and texScale 2 give p2x 116, p3x 134 and p4x 150.
		/// </summary>
		public void draw(SpriteBatch batch, int x,int y, int width, int height, Color color, float texScale=1)
		{
			int p1x=(int)(x);
			int p1y=(int)(y);
			
			int p2x=x+(int)(rects[0].Width*texScale);
			int p2y=y+(int)(rects[0].Height*texScale);
			
			int p3x=x+width-(int)(rects[2].Width*texScale);
			int p3y=y+height-(int)(rects[6].Height*texScale);
			
			int p4x=(int)(x+width);
			int p4y=(int)(y+height);
			
			drawPart(batch, p1x, p1y, p2x, p2y, 0,color);
			drawPart(batch, p3x, p1y, p4x, p2y, 2,color);
			drawPart(batch, p1x, p3y, p2x, p4y, 6,color);
			drawPart(batch, p3x, p3y, p4x, p4y, 8,color);
			
			// Setting verticalLimitIsTiled leaves out the left and right edge cells. Setting
			// horizontalLimitIsTiled leaves out the top and bottom ones.
			if(!verticalLimitIsTiled)
			{
				drawPart(batch, p1x, p2y, p2x, p3y, 3,color);
				drawPart(batch, p3x, p2y, p4x, p3y, 5,color);
			}
			
			if(!horizontalLimitIsTiled)
			{
				drawPart(batch, p2x, p1y, p3x, p2y, 1,color);
				drawPart(batch, p2x, p3y, p3x, p4y, 7,color);
			}
			
			drawPart(batch, p2x, p2y, p3x, p3y, 4,color);
		}
	}
}
