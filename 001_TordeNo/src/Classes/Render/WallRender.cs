/*
 * Builds level geometry one grid cell at a time by adding coloured, textured quads to per-texture
 * batches: floor and ceiling tiles, and the side walls of wall cubes. Cell (x, y) spans world X
 * x..x+1 and Z y..y+1, with height 0 to 1. Vertex colours come from
 * GameClass.getEnvironmentColorAt at the cell corners. Wall faces are added only toward neighbours
 * that are not solid walls, and corners beside a solid diagonal neighbour are darkened. Stickered
 * walls take a second path that also adds a decal quad per added face to StickerManager.batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Snippets;

namespace TordeNo
{
	public static class WallRender 
	{
		/// <summary>
		/// Adds one floor quad at height 0 to the batch of floorCeilTexture[floorCeilTexIndex];
		/// each vertex takes the colour sampled at its own corner, so light blends across the tile.
		/// </summary>
		public static void drawFloor(int x, int y, int floorCeilTexIndex)
		{
			const float cubeSize = 1f;
			var pos = new Vector3(x*cubeSize, 0, y*cubeSize );					
			Color col1 = GameClass.getEnvironmentColorAt(x+1, y+0, true);
			Color col2 = GameClass.getEnvironmentColorAt(x+1f, y+1f, true);
			Color col3 = GameClass.getEnvironmentColorAt(x+0, y+1f, true);
			Color col4 = GameClass.getEnvironmentColorAt(x+0, y, true);

			QuadBatch batchF = g.tex.floorCeilTexture[floorCeilTexIndex].batch;
			batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 0*cubeSize), new Vector2(0, 0), col1);
			batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 1f*cubeSize), new Vector2(0, 1), col2);
			batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 1f*cubeSize), new Vector2(1, 1), col3);
			batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 0*cubeSize), new Vector2(1, 0), col4);
		}
		
		/// <summary>
		/// Uses the same corners and colours as drawFloor, but at height cubeSize and in reverse
		/// order, which flips the winding so the quad faces down into the room.
		/// </summary>
		public static void drawCeiling(int x, int y, int floorCeilTexIndex)
		{
			const float cubeSize = 1f;
			var pos = new Vector3(x*cubeSize, 0, y*cubeSize );
			
			Color col1 = GameClass.getEnvironmentColorAt(x+1, y+0, true);
			Color col2 = GameClass.getEnvironmentColorAt(x+1f, y+1f, true);
			Color col3 = GameClass.getEnvironmentColorAt(x+0, y+1f, true);
			Color col4 = GameClass.getEnvironmentColorAt(x+0, y, true);

            
            QuadBatch batchF = g.tex.floorCeilTexture[floorCeilTexIndex].batch;
            batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 0*cubeSize), new Vector2(0, 0), col4);
			batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 1f*cubeSize), new Vector2(0, 1), col3);
			batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 1f*cubeSize), new Vector2(1, 1), col2);
			batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 0*cubeSize), new Vector2(1, 0), col1);
		}

		/// <summary>
		/// Out-of-level cells (null), non-wall cells and transparent walls all count as open, so
		/// the faces toward them are drawn.
		/// </summary>
		private static bool isSolidWallAt(int x, int y)
		{
			Cell cell = g.level.getCellAt(x,y);
			if (cell != null && cell.isWall && cell.transparentCell == false)
				return true;
			return false;
		}

		/// <summary>
		/// Scales R, G and B by amount and keeps alpha; with 0.5, (200, 120, 60) becomes (100, 60,
		/// 30).
		/// </summary>
		private static Color modifyColorLight(Color col, float amount)
        {
			float R,G,B;
			R = col.R;
			G = col.G;
			B = col.B;
			
			R *= amount;
			G *= amount;
			B *= amount;
			
			return new Color((int)R,(int)G,(int)B,(int)col.A);
		}
		
		/// <summary>
		/// Adds the side faces of the wall cube at (x, y) that border open cells to the batch of
		/// wallTexture[wallTexture]. alpha is normally the face opacity. Values of 1024 and up
		/// instead mean fully opaque, with alpha − 1024 as the red of every corner. Cubes with a
		/// sticker go to drawCubeWithSticker, and an empty texture slot adds nothing.
		/// </summary>
		public static void drawCube(int x, int y, int wallTexture, int alpha, Sticker sticker)
		{
			const float cubeSize = 1f;
			bool top, bottom, left, right;

			float mul = 0.5f;
			
			if (sticker != Sticker.None)
			{
				drawCubeWithSticker(x,y,wallTexture,alpha, sticker);
				return;
			}

			// An empty slot in wallTexture adds no geometry for this cube.
			GenericBatchedGameTexture wallTex = g.tex.wallTexture[wallTexture];
			if (wallTex == null)
				return;
			
			var pos = new Vector3(x*cubeSize, 0, y*cubeSize );
            top = bottom = left = right = true;
            
            // Each flag is true when the neighbour on that side is a solid wall; that face would
            // be hidden, so it is skipped.
            top = isSolidWallAt(x,y-1);
            bottom = isSolidWallAt(x,y+1);
            left = isSolidWallAt(x-1,y);
            right = isSolidWallAt(x+1,y);

			// Corners are (x, y), (x, y+1), (x+1, y) and (x+1, y+1). Left faces use col1/col2,
			// right faces col3/col4, top faces col1/col3 and bottom faces col2/col4.
			Color col1 = GameClass.getEnvironmentColorAt(x+0, y, false);
			Color col2 = GameClass.getEnvironmentColorAt(x+0, y+1, false);
			Color col3 = GameClass.getEnvironmentColorAt(x+1, y, false);
			Color col4 = GameClass.getEnvironmentColorAt(x+1, y+1, false);
			
			if (alpha >= 1024)
            {
				// E.g. alpha 1104 gives minLight 80: all four corners end with R = 80, and the
				// cube is drawn opaque.
				byte minLight = (byte)(alpha-1024);
                if (col1.R < minLight)
                    col1.R = minLight;
                if (col2.R < minLight)
                    col2.R = minLight;
                if (col3.R < minLight)
                    col3.R = minLight;
                if (col4.R < minLight)
                    col4.R = minLight;
                
                col1.R = minLight;
                col2.R = minLight;
                col3.R = minLight;
                col4.R = minLight;
                
                alpha = 255;
            }
			
			// Every vertex of the cube shares the same opacity.
			col1.A = (byte)alpha;
			col2.A = (byte)alpha;
			col3.A = (byte)alpha;
			col4.A = (byte)alpha;
            
            int RDelta, GDelta, BDelta, ADelta;
			// Each delta is a quarter of that corner's red: R = 128 gives 32, which is added to R,
			// G and B alike. The int Color constructor clamps channels at 255. Only the left and
			// right faces use these brightened colours, so faces looking along X come out lighter
			// than those looking along Z.
			RDelta = (int)(64f*(col1.R/256f));
			GDelta = (int)(64f*(col2.R/256f));
			BDelta = (int)(64f*(col3.R/256f));
			ADelta = (int)(64f*(col4.R/256f));
            
            Color col1Delta = new Color(col1.R+RDelta, col1.G+RDelta, col1.B+RDelta, (int)col1.A);
			Color col2Delta = new Color(col2.R+GDelta, col2.G+GDelta, col2.B+GDelta, (int)col2.A);
			Color col3Delta = new Color(col3.R+BDelta, col3.G+BDelta, col3.B+BDelta, (int)col3.A);
			Color col4Delta = new Color(col4.R+ADelta, col4.G+ADelta, col4.B+ADelta, (int)col4.A);
			
			QuadBatch batchF = g.tex.wallTexture[wallTexture].batch;
						

			Vector2 vTexUL;
			Vector2 vTexUR;
			Vector2 vTexLR;
			Vector2 vTexLL;
			
			// A 512-wide texture holds two tiles side by side. Cells with even x + y take the
			// right half (u 0.5..1) and odd ones the left half, so neighbouring cubes alternate. v
			// runs from 1 at the floor to 0 at the top, so the image stands upright.
			if (wallTex.tex.Width == 512)
			{
				float offset = 0;
				if ((x+y & 1) == 0)
					offset=0.5f;
				vTexUL = new Vector2(offset+0f, 1);
				vTexUR = new Vector2(offset+0, 0);
				vTexLR = new Vector2(offset+0.5f, 0);
				vTexLL = new Vector2(offset+0.5f, 1);
			}
			else
			{
				vTexUL = new Vector2(0, 1);
				vTexUR = new Vector2(0, 0);
				vTexLR = new Vector2(1, 0);
				vTexLL = new Vector2(1, 1);
			}
			
			// A corner beside a solid diagonal cell is halved (mul) as a contact shadow. For the
			// left face these cells are (x−1, y−1) at the z = y edge and (x−1, y+1) at the z = y+1
			// edge.
			if (left == false)
            {
                if (isSolidWallAt(x-1,y-1))
                    col1Delta = modifyColorLight(col1Delta, mul);
                if (isSolidWallAt(x-1,y+1))
                    col2Delta = modifyColorLight(col2Delta, mul);

                
				// Vertices go floor, top, top, floor around the face, each paired with the
				// matching texture corner.
				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 0*cubeSize), vTexUL, col1Delta);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 0*cubeSize), vTexUR, col1Delta);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 1f*cubeSize), vTexLR, col2Delta);
				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 1f*cubeSize), vTexLL, col2Delta);
			}
			// The right face starts at z = y+1, so seen from +X its u still runs left to right, as
			// on the left face seen from −X.
			if (right == false)
            {
                if (isSolidWallAt(x+1,y-1))
                    col3Delta = modifyColorLight(col3Delta, mul);
                if (isSolidWallAt(x+1,y+1))
                    col4Delta = modifyColorLight(col4Delta, mul);

				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 1f*cubeSize), vTexUL, col4Delta);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 1f*cubeSize), vTexUR, col4Delta);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 0*cubeSize), vTexLR, col3Delta);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 0*cubeSize), vTexLL, col3Delta);
			}
			// Top and bottom faces use the plain corner colours, not the brightened ones; the top
			// face starts at x+1 so its texture is not mirrored when seen from −Z.
			if (top == false)
            {
                if (isSolidWallAt(x+1,y-1))
                    col3 = modifyColorLight(col3, mul);
                if (isSolidWallAt(x-1,y-1))
                    col1 = modifyColorLight(col1, mul);

				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 0*cubeSize), vTexUL, col3);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 0*cubeSize), vTexUR, col3);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 0*cubeSize), vTexLR, col1);
				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 0*cubeSize), vTexLL, col1);
			}
			// The bottom face at z = y+1 runs from x to x+1, which keeps the texture unmirrored
			// when seen from +Z.
			if (bottom == false)
			{
				if (isSolidWallAt(x+1,y+1))
                    col4 = modifyColorLight(col4, mul);
                if (isSolidWallAt(x-1,y+1))
                    col2 = modifyColorLight(col2, mul);
                
            	batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 1f*cubeSize), vTexUL, col2);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 1f*cubeSize), vTexUR, col2);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 1f*cubeSize), vTexLR, col4);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 1f*cubeSize), vTexLL, col4);
			}
		}
		
		/// <summary>
		/// Adds the same wall faces as drawCube, plus a sticker quad in StickerManager.batch for
		/// each face added, lit with that face's corner colours. Here alpha ≥ 1024 raises each
		/// corner's red to at least alpha − 1024 and keeps higher reds; the cube is then opaque.
		/// </summary>
		static void drawCubeWithSticker(int x, int y, int wallTexture, int alpha, Sticker sticker)
		{
			const float cubeSize = 1f;

			bool top, bottom, left, right;

			float mul = 0.5f;

			GenericBatchedGameTexture wallTex = g.tex.wallTexture[wallTexture];
			if (wallTex == null)
				return;
			
			var pos = new Vector3(x*cubeSize, 0, y*cubeSize );
			top = bottom = left = right = true;
			
			// Stays null only when sticker is None, and every use below is guarded by the same
			// test.
			QuadBatch stickerBatch = null;
			
			if (sticker != Sticker.None)
				stickerBatch = StickerManager.batch;
					
			top = isSolidWallAt(x,y-1); 
			bottom = isSolidWallAt(x,y+1); 
			left = isSolidWallAt(x-1,y); 
			right = isSolidWallAt(x+1,y); 

			Color col1 = GameClass.getEnvironmentColorAt(x+0, y, false);
			Color col2 = GameClass.getEnvironmentColorAt(x+0, y+cubeSize, false);
			Color col3 = GameClass.getEnvironmentColorAt(x+cubeSize, y, false);
			Color col4 = GameClass.getEnvironmentColorAt(x+cubeSize, y+cubeSize, false);
			
			// E.g. alpha 1104 lifts a corner red of 50 to 80 but leaves 120 as it is.
			if (alpha >= 1024)
            {
				byte minLight = (byte)(alpha-1024);
                if (col1.R < minLight)
                    col1.R = minLight;
                if (col2.R < minLight)
                    col2.R = minLight;
                if (col3.R < minLight)
                    col3.R = minLight;
                if (col4.R < minLight)
                    col4.R = minLight;
                
                alpha = 255;
            }

			col1.A = (byte)alpha;
			col2.A = (byte)alpha;
			col3.A = (byte)alpha;
			col4.A = (byte)alpha;
            
            int RDelta, GDelta, BDelta, ADelta;
			RDelta = (int)(64f*(col1.R/256f));
			GDelta = (int)(64f*(col2.R/256f));
			BDelta = (int)(64f*(col3.R/256f));
			ADelta = (int)(64f*(col4.R/256f));

            Color col1Delta = new Color(col1.R+RDelta, col1.G+RDelta, col1.B+RDelta, (int)col1.A);
			Color col2Delta = new Color(col2.R+GDelta, col2.G+GDelta, col2.B+GDelta, (int)col2.A);
			Color col3Delta = new Color(col3.R+BDelta, col3.G+BDelta, col3.B+BDelta, (int)col3.A);
			Color col4Delta = new Color(col4.R+ADelta, col4.G+ADelta, col4.B+ADelta, (int)col4.A);

			QuadBatch batchF = g.tex.wallTexture[wallTexture].batch;
			
			Vector2 vTexUL;
			Vector2 vTexUR;
			Vector2 vTexLR;
			Vector2 vTexLL;
			
			if (wallTex.tex.Width == 512)
			{
				float offset = 0;
				if ((x+y & 1) == 0)
					offset=0.5f;
				vTexUL = new Vector2(offset+0f, 1);
				vTexUR = new Vector2(offset+0, 0);
				vTexLR = new Vector2(offset+0.5f, 0);
				vTexLL = new Vector2(offset+0.5f, 1);
			}
			else
			{
				vTexUL = new Vector2(0, 1);
				vTexUR = new Vector2(0, 0);
				vTexLR = new Vector2(1, 0);
				vTexLL = new Vector2(1, 1);
			}

			// Both rectangles are looked up by the enum value. sr gives the sticker's texture
			// coordinates; sp places it on a face, with sp.x across the face and sp.y as height,
			// both in cube units.
			RectangleF sr = StickerManager.stickerArray[(int)sticker];
			RectangleF sp = StickerManager.stickerPos[(int)sticker];

			// v = y2 goes with the lower edge sp.y1 and v = y1 with the upper edge, matching the
			// wall's upright texture.
			Vector2 vUL = new Vector2(sr.x1, sr.y2);
			Vector2 vUR = new Vector2(sr.x1, sr.y1);
			Vector2 vLR = new Vector2(sr.x2, sr.y1);
			Vector2 vLL = new Vector2(sr.x2, sr.y2);

			// The face darkening is applied before the sticker is added, so the sticker is shaded
			// like the wall behind it.
			if (left == false)
            {
                if (isSolidWallAt(x-1,y-1))
                    col1Delta = modifyColorLight(col1Delta, mul);
                if (isSolidWallAt(x-1,y+1))
                    col2Delta = modifyColorLight(col2Delta, mul);

				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 0*cubeSize), vTexUL, col1Delta);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 0*cubeSize), vTexUR, col1Delta);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 1f*cubeSize), vTexLR, col2Delta);
				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 1f*cubeSize), vTexLL, col2Delta);

				if (sticker != Sticker.None)
				{
					// The sticker sits 0.01 outside the face so it is drawn in front of the wall
					// instead of fighting it for depth.
					const float offset = -0.01f;
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y1, sp.x1), vUL, col1Delta);
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y2, sp.x1), vUR, col1Delta);
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y2, sp.x2), vLR, col2Delta);
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y1, sp.x2), vLL, col2Delta);
				}
			}

			if (right == false)
            {
                if (isSolidWallAt(x+1,y-1))
                    col3Delta = modifyColorLight(col3Delta, mul);
                if (isSolidWallAt(x+1,y+1))
                    col4Delta = modifyColorLight(col4Delta, mul);

				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 1f*cubeSize), vTexUL, col4Delta);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 1f*cubeSize), vTexUR, col4Delta);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 0*cubeSize), vTexLR, col3Delta);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 0*cubeSize), vTexLL, col3Delta);

				if (sticker != Sticker.None)
				{
					// At x = 1.01, with sp.x mapped from the z = y+1 side like the wall texture,
					// so the sticker is not flipped when seen from +X.
					const float offset = cubeSize+0.01f;
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y1, sp.x2), vUL, col4Delta);
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y2, sp.x2), vUR, col4Delta);
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y2, sp.x1), vLR, col3Delta);
					stickerBatch.addVertex(pos+new Vector3(offset, sp.y1, sp.x1), vLL, col3Delta);
				}
			}

			if (top == false)
            {
                if (isSolidWallAt(x+1,y-1))
                    col3 = modifyColorLight(col3, mul);
                if (isSolidWallAt(x-1,y-1))
                    col1 = modifyColorLight(col1, mul);

                batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 0*cubeSize), vTexUL, col3);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 0*cubeSize), vTexUR, col3);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 0*cubeSize), vTexLR, col1);
				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 0*cubeSize), vTexLL, col1);

				if (sticker != Sticker.None)
				{
					// At z = −0.01, running from sp.x2 down to sp.x1 to match the top face's
					// texture direction.
					const float offset = -0.01f;
					stickerBatch.addVertex(pos+new Vector3(sp.x2, sp.y1, offset), vUL, col3);
					stickerBatch.addVertex(pos+new Vector3(sp.x2, sp.y2, offset), vUR, col3);
					stickerBatch.addVertex(pos+new Vector3(sp.x1, sp.y2, offset), vLR, col1);
					stickerBatch.addVertex(pos+new Vector3(sp.x1, sp.y1, offset), vLL, col1);
				}
			}
			
			if (bottom == false)
			{
				if (isSolidWallAt(x+1,y+1))
                    col4 = modifyColorLight(col4, mul);
                if (isSolidWallAt(x-1,y+1))
                    col2 = modifyColorLight(col2, mul);

				batchF.addVertex(pos+new Vector3(0*cubeSize, 0, 1f*cubeSize), vTexUL, col2);
				batchF.addVertex(pos+new Vector3(0*cubeSize, cubeSize, 1f*cubeSize), vTexUR, col2);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, cubeSize, 1f*cubeSize), vTexLR, col4);
				batchF.addVertex(pos+new Vector3(1f*cubeSize, 0, 1f*cubeSize), vTexLL, col4);

				if (sticker != Sticker.None)
				{
					// At z = 1.01, running from sp.x1 up to sp.x2 like the bottom face.
					const float offset = cubeSize+0.01f;
					stickerBatch.addVertex(pos+new Vector3(sp.x1, sp.y1, offset), vUL, col2);
					stickerBatch.addVertex(pos+new Vector3(sp.x1, sp.y2, offset), vUR, col2);
					stickerBatch.addVertex(pos+new Vector3(sp.x2, sp.y2, offset), vLR, col4);
					stickerBatch.addVertex(pos+new Vector3(sp.x2, sp.y1, offset), vLL, col4);
				}
			}
		}
	}
}
