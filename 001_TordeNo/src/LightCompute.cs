/*
 * Precomputes lighting at the grid corners of a level. addLight collects point lights, then
 * computeLightning fills two color arrays, each one larger than the level in both directions. Each
 * point starts at gray 96 and blends in every light that reaches it without a wall in between. The
 * second array holds the same colors halved wherever an adjacent cell is a wall. initialize must
 * run before addLight, and computeLightning before any getter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    class LightData
    {
        public Vector2 pos;
        /// <summary>
        /// Reach in cells; points farther than this from the light are unaffected.
        /// </summary>
        public float radii;
        public Color color;

    }

    static class LightCompute
    {
        static Color[] colorArray;
        static Color[] floorCeilColorArray;
        static int width, height;
        static List<LightData> lightList;

        public static void initialize()
        {
            lightList = new List<LightData>();
        }

        public static void addLight(Vector2 pos, Color color, float radii)
        {
            lightList.Add(new LightData { pos = pos, radii = radii, color = color });
        }

        public static void computeLightning(Level level)
        {
            // Colors live on cell corners, so a 10x10 level needs 11x11 points.
            width = level.getWidth()+1;
            height = level.getHeight()+1;

            colorArray = new Color[width * height];
            floorCeilColorArray = new Color[width * height];

            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) {
                    colorArray[x + y * width] = new Color(96,96,96);
                    floorCeilColorArray[x + y * width] = colorArray[x + y * width];
            }

            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {

                    calculateLightAt(x, y);
                }
            
        }

        static bool wallAt(int x, int y)
        {
            var cell = g.level.getCellAt(x,y);
            if (cell == null)
                return false;
            if (cell.wallIndex == -1)
                return false;
            return true;
        }

        /// <summary>
        /// For each light in range, casts a ray toward the point; the light counts only if the
        /// first wall hit is at least as far away as the point. It then blends with weight 1 -
        /// distance/radius, so distance 2 and radius 8 give 0.75. Lights apply in list order, each
        /// blending from the previous result.
        /// </summary>
        private static void calculateLightAt(int x, int y)
        {
            var test = colorArray[x + y * width];


            for (int n = 0; n < lightList.Count(); n++)
            {
                LightData l = lightList[n];

                float distance = (float)Math.Sqrt((x - l.pos.X) * (x - l.pos.X) + (y - l.pos.Y) * (y - l.pos.Y));

                if(distance <= l.radii)
                {
                    object obj;
                    var hit = RayCast.throwRay(l.pos, new Vector2(x - l.pos.X, y - l.pos.Y), out obj, RayCastFlags.WallsOnly, null, -1.0f);
                    if ((hit-l.pos).Length()>= distance)
                    {
                        float power = distance / l.radii;

                        test = new Color
                        {
                            R = (byte)Tools.lerp(test.R, l.color.R, 1.0f-power),
                            G = (byte)Tools.lerp(test.G, l.color.G, 1.0f-power),
                            B = (byte)Tools.lerp(test.B, l.color.B, 1.0f-power)
                        };
                    }
                }
            }

            colorArray[x + y * width] = test;

            var isWall = false;

            // A wall in this cell, the cell above or the cell to the left darkens the floor and
            // ceiling color at this corner.
            if (wallAt(x,y))
                isWall = true;
            if (wallAt(x, y-1))
                isWall = true;
            if (wallAt(x-1, y))
                isWall = true;

            if(isWall)
            {
                test.R /= 2;
                test.G /= 2;
                test.B /= 2;
            }


            floorCeilColorArray[x + y * width] = test;
        }

        /// <summary>
        /// These getters do no bounds check; the index is x + y * width.
        /// </summary>
        public static Color getColorAtIntegerPosition(int x, int y)
        {
            return colorArray[x + y * width];
        }

        public static Color getFloorCeilColorAtIntegerPosition(int x, int y)
        {
            return floorCeilColorArray[x + y * width];
        }


        /// <summary>
        /// The float coordinates are truncated toward zero before indexing.
        /// </summary>
        public static Color getFloorCeilColorAtIntegerPosition(float x, float y)
        {
            return floorCeilColorArray[(int)x + (int)y * width];
        }
    }
}
