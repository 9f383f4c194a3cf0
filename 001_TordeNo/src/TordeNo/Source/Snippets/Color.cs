/*
 * Plain HSV and RGB colour structs storing each channel as a double.
 */
namespace Snippets {
    struct hsv_color {
        public double hue;
        public double sat;
        public double val;
    }

    struct rgb_color {
        public double r;
        public double g;
        public double b;
    }
}
