/*
 * Linear interpolation helpers: mapping a value from one range onto another, clamping the weight,
 * piecewise interpolation over a breakpoint table, and stepping a value toward a target.
 */
namespace Snippets {
    public static class Lerp {

        public static float lerp(
            float destinationVal1, float destinationVal2,
            float sourceVal1, float sourceVal2,
            float value
        ) {
            // Weight is the value's position within the source range; e.g. lerp(0, 100, 10, 20,
            // 15) has weight 0.5 and returns 50. Equal source ends divide by zero.
            float weigth = (value - sourceVal1) / (sourceVal2 - sourceVal1);
            return lerp(destinationVal1, destinationVal2, weigth);
        }

        public static float lerpWithSaturation(
            float destinationVal1, float destinationVal2,
            float sourceVal1, float sourceVal2,
            float value
        ) {
            float weigth = (value - sourceVal1) / (sourceVal2 - sourceVal1);
            return lerpWithSaturation(destinationVal1, destinationVal2, weigth);
        }
        
        public static float lerp(float val1, float val2, float weigth) {
            return val1 + (val2 - val1) * weigth;
        }

        public static float lerpWithSaturation(float val1, float val2, float weigth) {
            if (weigth < 0) {
                weigth = 0;
            }

            if (weigth > 1) {
                weigth = 1;
            }

            return val1 + (val2 - val1) * weigth;
        }

        public static float lerpArray(float[] arrSrc, float[] arrDst, float value) {
            int i = 0;


            // arrSrc must ascend and hold at least two entries matched by arrDst; the first
            // segment whose upper end reaches value is used, e.g. src {0, 10, 20}, dst {0, 100,
            // 50}, value 15 gives 75, and values past either end extrapolate from the outer
            // segments.
            for (; i < arrSrc.Length - 1; i++) {
                if (arrSrc[i + 1] >= value) {
                    return lerp(arrDst[i], arrDst[i + 1], arrSrc[i], arrSrc[i + 1], value);
                }
            }

            i = arrSrc.Length - 2;

            return lerp(arrDst[i], arrDst[i + 1], arrSrc[i], arrSrc[i + 1], value);
        }

        /// <summary>
        /// Steps toward the target by at most maxDelta without passing it; moveTo(10, 8, 5) clamps
        /// 13 to 10.
        /// </summary>
        public static float moveTo(float targetValue, float currentValue, float maxDelta) {
            if (targetValue < currentValue) {
                currentValue = currentValue - maxDelta;

                if (currentValue < targetValue) {
                    currentValue = targetValue;
                }
            } else {
                currentValue = currentValue + maxDelta;

                if (currentValue > targetValue) {
                    currentValue = targetValue;
                }
            }

            return currentValue;
        }

    }
}
