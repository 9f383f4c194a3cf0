/*
 * Approximates a Catmull-Rom segment by sampled points tagged with cumulative chord length, then
 * samples that polyline by fraction of total length, so positions advance evenly along the curve
 * rather than evenly in t.
 */
using Microsoft.Xna.Framework;
using System.Diagnostics;
using Snippets;

namespace TordeNo
{
    public static class CatmullTools
    {
        [DebuggerDisplay("{distanceFromStart} {pos}")]
        public struct CatmullSplitInfo
        {
            public Vector2 pos;
            public float distanceFromStart;
        }

        public static CatmullSplitInfo[] getPositionArrayFromCatmull(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, int nSteps)
        {
            int i;
            Vector2 val;
            Vector2 lastPos = Vector2.Zero;
            float distance = 0f;
            CatmullSplitInfo[] arr = new CatmullSplitInfo[nSteps];

            for (i = 0; i < nSteps; i++)
            {
                // t is i / nSteps, so nSteps 4 samples t = 0, 0.25, 0.5 and 0.75 and the point at
                // t = 1 is not included.
                float t = (float)i / (float)nSteps;
                val = lastPos;
                lastPos = Vector2.CatmullRom(p0, p1, p2, p3, t);
                arr[i].pos = lastPos;
                if (i > 0)
                    distance += Vector2.Distance(val, lastPos);
                arr[i].distanceFromStart = distance;
            }
            return arr;
        }
        public static Vector2 sampleLinear(CatmullSplitInfo[] arr, float t, float totalLength)
        {
            int iStart = 0;
            int iEnd = arr.Length - 1;
            int iMiddle;

            float distance = t * totalLength;
            // Binary search for the adjacent pair whose distances bracket t * totalLength; it
            // stops once iEnd - iStart is at most 1.
            while (true)
            {
                iMiddle = (iStart + iEnd) / 2;
                if (iMiddle == iStart)
                    break;
                if (arr[iMiddle].distanceFromStart < distance)
                    iStart = iMiddle;
                else
                    iEnd = iMiddle;
            }
            return Tools.lerp(arr[iStart].pos, arr[iEnd].pos, arr[iStart].distanceFromStart, arr[iEnd].distanceFromStart, distance);
        }
    }
}
