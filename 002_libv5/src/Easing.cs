/*
 * Easing curves that map a progress value t (expected from 0 to 1) onto a value that starts at
 * startValue and changes by deltaValue. Each family (Expo, Circ, Quad, Sine, Cubic, Quart, Quint,
 * Elastic, Bounce, Back) has In, Out, InOut and OutIn forms. The InOut forms divide t by one half
 * and pick a branch by which half it falls in, and the OutIn forms call the family's Out and In
 * methods on half the delta each. Compound assignments inside the return expressions change only
 * the local copy of t.
 */
using System;

namespace Snippets
{
    public class Easing {
        /// <summary>
        /// Every method below fits this signature; for most of them t = 0 gives startValue and t =
        /// 1 gives startValue + deltaValue.
        /// </summary>
        public delegate double EasingFunction(double timeBetween0_1, double startValue, double deltaValue);

	    public static double Linear(double timeBetween0_1, double startValue, double deltaValue) {
		    return (deltaValue*timeBetween0_1)+startValue;
	    }

	    public static double ExpoEaseOut(double timeBetween0_1, double startValue, double deltaValue) {
		    // The formula alone stops short: at t = 1 it gives start + delta × (1 − 2^−10), so t
		    // == 1 returns the exact end instead.
		    return (timeBetween0_1==1) ? startValue+deltaValue : deltaValue * (-Math.Pow(2, -10 * timeBetween0_1/1) + 1) + startValue;
	    }

	    public static double ExpoEaseIn(double timeBetween0_1, double startValue, double deltaValue) {	
		    // At t = 0 the formula would give start + delta × 2^−10, so that case returns the
		    // exact start.
		    return (timeBetween0_1==0) ? startValue : deltaValue * Math.Pow(2, 10 * (timeBetween0_1/1f - 1)) + startValue;
	    }

	    public static double ExpoEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {	
		    if (timeBetween0_1==0) return startValue;
		    if (timeBetween0_1==1) return startValue+deltaValue;
		    // Dividing by one half rescales t to 0..2; below 1 the rising half covers delta/2,
		    // otherwise the decrement in the next line maps t back to 0..1 for the half that
		    // finishes at start + delta.
		    if ((timeBetween0_1/=1.0/2f) < 1) return deltaValue/2 * Math.Pow(2, 10 * (timeBetween0_1 - 1)) + startValue;
		    return deltaValue/2 * (-Math.Pow(2, -10 * --timeBetween0_1) + 2) + startValue;
	    }

	    public static double ExpoEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    // First half runs the Out curve at double speed over delta/2 from start, second half
		    // runs the In curve from start + delta/2; e.g. QuadEaseOutIn(0.25, 0, 10) calls
		    // QuadEaseOut(0.5, 0, 5) = 3.75.
		    return (timeBetween0_1 < 1f/2) ? ExpoEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : ExpoEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double CircEaseOut(double timeBetween0_1, double startValue, double deltaValue) {	
		    // The assignment shifts t to t − 1 before squaring, giving delta × sqrt(1 − (t − 1)²)
		    // + start; inputs far enough outside 0..1 make the root argument negative and the
		    // result NaN.
		    return deltaValue * Math.Sqrt(1 - (timeBetween0_1=timeBetween0_1/1 - 1)*timeBetween0_1) + startValue;
	    }

	    public static double CircEaseIn(double timeBetween0_1, double startValue, double deltaValue) {		
		    return -deltaValue * (Math.Sqrt(1 - (timeBetween0_1/=1)*timeBetween0_1) - 1) + startValue;
	    }

	    public static double CircEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {		
		    if ((timeBetween0_1/=1.0/2) < 1) return -deltaValue/2 * (Math.Sqrt(1 - timeBetween0_1*timeBetween0_1) - 1) + startValue;
		    return deltaValue/2 * (Math.Sqrt(1 - (timeBetween0_1-=2)*timeBetween0_1) + 1) + startValue;
	    }

	    public static double CircEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? CircEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : CircEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double QuadEaseOut(double timeBetween0_1, double startValue, double deltaValue) {
		    // Equals start + delta × t × (2 − t); e.g. QuadEaseOut(0.5, 10, 20) = 10 + 20 × 0.75 =
		    // 25, while QuadEaseIn at the same t gives 10 + 20 × 0.25 = 15.
		    return -deltaValue * (timeBetween0_1/=1)*(timeBetween0_1-2) + startValue;
	    }

	    public static double QuadEaseIn(double timeBetween0_1, double startValue, double deltaValue) {	
		    return deltaValue*(timeBetween0_1/=1)*timeBetween0_1 + startValue;
	    }

	    public static double QuadEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    if ((timeBetween0_1/=1.0/2) < 1) return deltaValue/2*timeBetween0_1*timeBetween0_1 + startValue;
		    // After --t, −delta/2 × (t(t − 2) − 1) climbs from the midpoint; at the scaled end t
		    // becomes 1, the bracket is −2, and the result is start + delta.
		    return -deltaValue/2 * ((--timeBetween0_1)*(timeBetween0_1-2) - 1) + startValue;
	    }

	    public static double QuadEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? QuadEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : QuadEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double SineEaseOut(double timeBetween0_1, double startValue, double deltaValue) {		
		    return deltaValue * Math.Sin(timeBetween0_1/1 * (Math.PI/2)) + startValue;
	    }

	    public static double SineEaseIn(double timeBetween0_1, double startValue, double deltaValue) {		
		    // Adding delta cancels −delta × cos(0) so t = 0 gives start, and cos(π/2) = 0 makes t
		    // = 1 give start + delta.
		    return -deltaValue * Math.Cos(timeBetween0_1/1 * (Math.PI/2)) + deltaValue + startValue;
	    }

	    public static double SineEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {		
		    if ((timeBetween0_1/=1.0/2) < 1) return deltaValue/2 * Math.Sin(Math.PI * timeBetween0_1/2) + startValue;
		    // The decrement maps the scaled 1..2 range to 0..1, so cos falls from 1 to 0 and the
		    // result runs from start + delta/2 to start + delta.
		    return -deltaValue/2 * (Math.Cos(Math.PI * --timeBetween0_1/2) - 2) + startValue;
	    }

	    public static double SineEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? SineEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : SineEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double CubicEaseOut(double timeBetween0_1, double startValue, double deltaValue) {
		    return deltaValue*((timeBetween0_1=timeBetween0_1/1 - 1)*timeBetween0_1*timeBetween0_1 + 1) + startValue;
	    }

	    public static double CubicEaseIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return deltaValue*(timeBetween0_1/=1)*timeBetween0_1*timeBetween0_1 + startValue;
	    }
	
	    public static double CubicEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    if ((timeBetween0_1/=1.0/2) < 1) return deltaValue/2*timeBetween0_1*timeBetween0_1*timeBetween0_1 + startValue;
		    return deltaValue/2*((timeBetween0_1-=2)*timeBetween0_1*timeBetween0_1 + 2) + startValue;
	    }

	    public static double CubicEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? CubicEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : CubicEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double QuartEaseOut(double timeBetween0_1, double startValue, double deltaValue) {
		    // −delta × ((t − 1)⁴ − 1) mirrors the quartic rise; e.g. t = 0.5 gives delta × (1 −
		    // 0.0625) = 0.9375 × delta.
		    return -deltaValue * ((timeBetween0_1=timeBetween0_1/1 - 1)*timeBetween0_1*timeBetween0_1*timeBetween0_1 - 1) + startValue;
	    }

	    public static double QuartEaseIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return deltaValue*(timeBetween0_1/=1)*timeBetween0_1*timeBetween0_1*timeBetween0_1 + startValue;
	    }

	    public static double QuartEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    if ((timeBetween0_1/=1.0/2) < 1) return deltaValue/2*timeBetween0_1*timeBetween0_1*timeBetween0_1*timeBetween0_1 + startValue;
		    return -deltaValue/2 * ((timeBetween0_1-=2)*timeBetween0_1*timeBetween0_1*timeBetween0_1 - 2) + startValue;
	    }

	    public static double QuartEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? QuartEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : QuartEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double QuintEaseOut(double timeBetween0_1, double startValue, double deltaValue) {
		    return deltaValue*((timeBetween0_1=timeBetween0_1/1 - 1)*timeBetween0_1*timeBetween0_1*timeBetween0_1*timeBetween0_1 + 1) + startValue;
	    }

	    public static double QuintEaseIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return deltaValue*(timeBetween0_1/=1)*timeBetween0_1*timeBetween0_1*timeBetween0_1*timeBetween0_1 + startValue;
	    }

	    public static double QuintEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    if ((timeBetween0_1/=1.0/2) < 1) return deltaValue/2*timeBetween0_1*timeBetween0_1*timeBetween0_1*timeBetween0_1*timeBetween0_1 + startValue;
		    return deltaValue/2*((timeBetween0_1-=2)*timeBetween0_1*timeBetween0_1*timeBetween0_1*timeBetween0_1 + 2) + startValue;
	    }

	    public static double QuintEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? QuintEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : QuintEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double ElasticEaseOut(double timeBetween0_1, double startValue, double deltaValue) {		
		    // Pins t = 1 to the exact end, since the decaying sine still leaves about delta ×
		    // 2^−10 × 0.5 there.
		    if ((timeBetween0_1/=1)==1) return startValue+deltaValue;
		    // p is the oscillation period in units of t and s = p/4 a phase shift: at t = 0 the
		    // sine argument is −π/2, so the result is −delta + delta + start = start, and 2^(−10t)
		    // damps the wobble toward the end.
		    double p= 0.3;
            double s = p/4;
            return (deltaValue * Math.Pow(2,-10*timeBetween0_1) * Math.Sin( (timeBetween0_1*1-s)*(2*Math.PI)/p ) + deltaValue + startValue);
	    }

	    public static double ElasticEaseIn(double timeBetween0_1, double startValue, double deltaValue) {		
		    if ((timeBetween0_1/=1)==1) return startValue + deltaValue;
		    double p=.3;
            double s=p/4;
            // t −= 1 moves t into −1..0 so 2^(10t) grows from 2^−10 to 1 and the wobble builds
            // toward the end; at t = 0 the result is close to start, not exactly start.
            return -( deltaValue*Math.Pow(2,10*(timeBetween0_1-=1)) * Math.Sin( (timeBetween0_1*1-s)*(2*Math.PI)/p ) ) + startValue;
	    }

	    public static double ElasticEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    // After halving, t == 2 means an input of 1 and returns the exact end; p = 0.3 × 1.5 =
		    // 0.45 gives a slower oscillation than the one-sided forms.
		    if ((timeBetween0_1/=1.0/2)==2) return startValue + deltaValue;
		    double p=.3*1.5;
            double s=p/4;
		    if (timeBetween0_1<1) return -.5f*(deltaValue*Math.Pow(2,10*(timeBetween0_1-=1)) * Math.Sin( (timeBetween0_1*1-s)*(2*Math.PI)/p )) + startValue;
            return deltaValue*Math.Pow(2,-10*(timeBetween0_1-=1)) * Math.Sin( (timeBetween0_1*1-s)*(2*Math.PI)/p )*.5f + deltaValue + startValue;
	    }

	    public static double ElasticEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? ElasticEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : ElasticEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double BounceEaseOut(double timeBetween0_1, double startValue, double deltaValue) {		
		    // 7.5625 = 2.75², so the first parabola reaches 1 at t = 1/2.75; each later branch
		    // subtracts its segment midpoint and adds a floor so the arc returns to 1 at the
		    // segment ends, e.g. t = 2/2.75 gives 7.5625 × (0.5/2.75)² + 0.75 = 1.
		    if ((timeBetween0_1/=1.0f) < (1/2.75)) {
			    return deltaValue*(7.5625f*timeBetween0_1*timeBetween0_1) + startValue;
		    } else if (timeBetween0_1 < (2f/2.75)) {
			    return deltaValue*(7.5625*(timeBetween0_1-=(1.5/2.75))*timeBetween0_1 + .75f) + startValue;
		    } else if (timeBetween0_1 < (2.5/2.75)) {
			    return deltaValue*(7.5625*(timeBetween0_1-=(2.25/2.75))*timeBetween0_1 + .9375f) + startValue;
		    } else {
			    return deltaValue*(7.5625*(timeBetween0_1-=(2.625/2.75))*timeBetween0_1 + .984375f) + startValue;
		    }
	    }

	    public static double BounceEaseIn(double timeBetween0_1, double startValue, double deltaValue) {
		    // Runs BounceEaseOut backward from 1 − t with start 0 and subtracts from delta; at t =
		    // 0 the inner call returns delta, so the result is start.
		    return deltaValue - BounceEaseOut (1f-timeBetween0_1, 0f, deltaValue) + startValue;
	    }

	    public static double BounceEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? BounceEaseIn (timeBetween0_1*2, 0f, deltaValue)*.5f + startValue : BounceEaseOut (timeBetween0_1*2-1, 0f, deltaValue)*.5f + deltaValue*.5f + startValue;
	    }

	    public static double BounceEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? BounceEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : BounceEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }

	    public static double BackEaseOut(double timeBetween0_1, double startValue, double deltaValue) {
		    double s = 1.70158;
		    return deltaValue*((timeBetween0_1=timeBetween0_1/1 - 1)*timeBetween0_1*((s+1)*timeBetween0_1 + s) + 1) + startValue;
	    }

	    public static double BackEaseIn(double timeBetween0_1, double startValue, double deltaValue) {
		    // s controls the dip below start: at t = 0.5 the result is start + delta × 0.25 ×
		    // (2.70158 × 0.5 − 1.70158) ≈ start − 0.088 × delta, and t = 1 still gives start +
		    // delta.
		    double s = 1.70158;
		    return deltaValue*(timeBetween0_1/=1)*timeBetween0_1*((s+1)*timeBetween0_1 - s) + startValue;
	    }

	    public static double BackEaseInOut(double timeBetween0_1, double startValue, double deltaValue) {
		    double s = 1.70158;
		    // Each branch multiplies s by 1.525, but only one branch runs per call, so s is scaled
		    // once, to about 2.595.
		    if ((timeBetween0_1/=1.0/2) < 1) return deltaValue/2*(timeBetween0_1*timeBetween0_1*(((s*=(1.525))+1)*timeBetween0_1 - s)) + startValue;
		    return deltaValue/2*((timeBetween0_1-=2)*timeBetween0_1*(((s*=(1.525))+1)*timeBetween0_1 + s) + 2) + startValue;
	    }

	    public static double BackEaseOutIn(double timeBetween0_1, double startValue, double deltaValue) {
		    return (timeBetween0_1 < 1f/2) ? BackEaseOut (timeBetween0_1*2, startValue, deltaValue/2) : BackEaseIn((timeBetween0_1*2)-1, startValue+deltaValue/2, deltaValue/2);
	    }
    }
}
