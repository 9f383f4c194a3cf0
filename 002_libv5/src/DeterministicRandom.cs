/*
 * A seedable pseudo-random generator: getUInt scrambles the stored seed with shifts, XORs and a
 * multiply and stores the result as the next seed, and every other getter is built on that value,
 * so equal seeds give equal sequences.
 */
namespace Snippets {
    public class DeterministicRandom {

        uint randSeed = 1898399284;

        public uint getUInt() {
            uint x = randSeed;
            x = x ^ 61 ^ (x >> 16);
            x += x << 3;
            x ^= x >> 4;
            x *= 668265261;
            x ^= x >> 15;
            randSeed = x;
            return randSeed;
        }

        public int getInt() {
            return (int)getUInt();
        }

        public float getFloat() {
            // Keeps the low 20 bits and divides by 2^20, so the result lies in [0, 1) in steps of
            // 1/1048576.
            return ((int)(getUInt() & 0xFFFFF)) / 1048576.0f;
        }

        public float getFloatBetween(float f1, float f2) {
            return f1 + (f2 - f1) * getFloat();
        }

        public int getIntBetween(int v1, int v2) {
            var dif = getFloat();

            // The cast truncates, so an ascending range excludes its upper end: getIntBetween(0,
            // 100) gives 0 to 99, and chance(50) is true for 50 of those 100 values.
            return v1 + (int)((v2 - v1) * dif);
        }

        public int randBetween(int v1, int v2) {
            return getIntBetween(v1, v2);
        }

        public float fRandBetween(float v1, float v2) {
            return getFloatBetween(v1, v2);
        }

        public bool chance(int percentage0100) {
            if (getIntBetween(0, 100) < percentage0100)
                return true;
            return false;
        }

        public bool chance(float percentage0100) {
            if (getIntBetween(0, 100) < percentage0100)
                return true;
            return false;
        }

        public bool getBool() {
            return chance(50);
        }

        public DeterministicRandom srand(uint rs) {
            randSeed = rs;
            return this;
        }

    }
    }
