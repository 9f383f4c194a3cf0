/*
 * Shaping functions that turn progress t into eased progress; the step functions clamp to 0..1,
 * while linear and spring do not.
 */
namespace Snippets {
    public static class InterpolatorFunc {

        static float sqr(float v) {
            return v * v;
        }

        public static float linear(float t) {
            return t;
        }
        
        public static float fastStartStep(float t) {
            if (t < 0) {
                return 0;
            }

            if(t >= 1) {
                return 1;
            }

            return 1 - (1 - t) * (1 - t);
        }

        public static float slowStartStep(float t) {
            if (t < 0) {
                return 0;
            }

            if (t >= 1) {
                return 1;
            }

            return t * t;
        }

        public static float spring(float t) {
            // Scaling t by 1.1226 and chaining four parabolas makes the curve overshoot 1 and
            // settle back; spring(1) evaluates the last piece at 1.1226, giving 8 × 0.0791² + 0.95
            // ≈ 1.00005.
            t *= 1.1226f;
            if(t < 0.3535f) {
                return 8 * sqr(t);
            }
            
            if(t < 0.7408f) {
                return 8 * sqr(t - 0.54719f) + 0.7f;
            }

            if(t < 0.9644f) {
                return 8 * sqr(t - 0.8526f) + 0.9f;
            }
            
            return 8 * sqr(t - 1.0435f) + 0.95f;
        }

    }
}
