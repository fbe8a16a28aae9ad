/*
 * Easing curves that share one signature: s is the value at f = 0 and c is the amount added by f =
 * t, so each curve runs from s to s + c over the duration t. Callers can get a curve by enum value
 * through Type, which caches one delegate per curve. They can also pass a curve to Norm, Target or
 * Change, which clamp a 0..1 progress value and evaluate it with t = 1. Many formulas rescale f
 * inside the expression with "/=", "=" or "--", so later terms in the same line use the updated f.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{
    public static class DESeasing
    {
        /// <summary>
        /// Delegates built lazily by Type, so repeated lookups return the same instance instead of
        /// allocating a new one.
        /// </summary>
        static DESeasingMethod _Linear;
        static DESeasingMethod _Reverse;
        static DESeasingMethod _ExpoOut;
        static DESeasingMethod _ExpoInOut;
        static DESeasingMethod _ExpoIn;
        static DESeasingMethod _CircOut;
        static DESeasingMethod _CircInOut;
        static DESeasingMethod _CircIn;
        static DESeasingMethod _QuadOut;
        static DESeasingMethod _QuadInOut;
        static DESeasingMethod _QuadIn;
        static DESeasingMethod _SineOut;
        static DESeasingMethod _SineInOut;
        static DESeasingMethod _SineIn;
        static DESeasingMethod _CubicOut;
        static DESeasingMethod _CubicInOut;
        static DESeasingMethod _CubicIn;
        static DESeasingMethod _QuartOut;
        static DESeasingMethod _QuartInOut;
        static DESeasingMethod _QuartIn;
        static DESeasingMethod _QuintOut;
        static DESeasingMethod _QuintInOut;
        static DESeasingMethod _QuintIn;
        static DESeasingMethod _ElasticOut;
        static DESeasingMethod _ElasticInOut;
        static DESeasingMethod _ElasticIn;
        static DESeasingMethod _BounceOut;
        static DESeasingMethod _BounceInOut;
        static DESeasingMethod _BounceIn;
        static DESeasingMethod _BackOut;
        static DESeasingMethod _BackInOut;
        static DESeasingMethod _BackIn;
        /// <summary>
        /// Example: s = 10, c = 20, f = 1, t = 4 gives 20 * 1 / 4 + 10 = 15.
        /// </summary>
        public static float Linear(float s, float c, float f, float t)
        {
            return c * f / t + s;
        }
        /// <summary>
        /// Moves the start to s + c and negates the change, so the value runs backward from s + c
        /// at f = 0 to s at f = t.
        /// </summary>
        public static float Reverse(float s, float c, float f, float t)
        {
            s = s + c;
            c = -c;
            return Linear(s, c, f, t);
        }
        /// <summary>
        /// The end is special-cased because the formula alone gives -2^-10 + 1 ≈ 0.999 at f = t and
        /// would stop just short of s + c.
        /// </summary>
        public static float ExpoOut(float s, float c, float f, float t)
        {
            return f == t ? s + c : c * (-Mathf.Pow(2, -10 * f / t) + 1) + s;
        }
        /// <summary>
        /// The start is special-cased because 2^(10 * (0 - 1)) = 2^-10 would leave the value
        /// slightly above s.
        /// </summary>
        public static float ExpoIn(float s, float c, float f, float t)
        {
            return f == 0 ? s : c * Mathf.Pow(2, 10 * (f / t - 1)) + s;
        }
        public static float ExpoInOut(float s, float c, float f, float t)
        {
            if (f == 0) return s;

            if (f == t) return s + c;

            // Rescales f to half-durations, 0..2, so values below 1 are in the first half; f stays
            // rescaled for the return below.
            if ((f /= t / 2) < 1) return c / 2 * Mathf.Pow(2, 10 * (f - 1)) + s;

            // "--f" shifts the second half back to 0..1 before the mirrored exponential is
            // applied.
            return c / 2 * (-Mathf.Pow(2, -10 * --f) + 2) + s;
        }
        public static float CircOut(float s, float c, float f, float t)
        {
            // f becomes f / t - 1, running from -1 to 0, so the square root rises from 0 to 1.
            return c * Mathf.Sqrt(1 - (f = f / t - 1) * f) + s;
        }
        public static float CircIn(float s, float c, float f, float t)
        {
            return -c * (Mathf.Sqrt(1 - (f /= t) * f) - 1) + s;
        }
        public static float CircInOut(float s, float c, float f, float t)
        {
            if ((f /= t / 2) < 1) return -c / 2 * (Mathf.Sqrt(1 - f * f) - 1) + s;

            return c / 2 * (Mathf.Sqrt(1 - (f -= 2) * f) + 1) + s;
        }
        public static float QuadOut(float s, float c, float f, float t)
        {
            // At half time f / t = 0.5, giving -c * 0.5 * (-1.5) = 0.75c, so three quarters of the
            // change is done at the midpoint.
            return -c * (f /= t) * (f - 2) + s;
        }
        public static float QuadIn(float s, float c, float f, float t)
        {
            return c * (f /= t) * f + s;
        }
        public static float QuadInOut(float s, float c, float f, float t)
        {
            if ((f /= t / 2) < 1) return c / 2 * f * f + s;

            // After "--f" the second half uses f in 0..1, and -(f * (f - 2) - 1) rises from 1 to
            // 2, so the result ends at s + c.
            return -c / 2 * ((--f) * (f - 2) - 1) + s;
        }
        public static float SineOut(float s, float c, float f, float t)
        {
            return c * Mathf.Sin(f / t * (Mathf.PI / 2)) + s;
        }
        public static float SineIn(float s, float c, float f, float t)
        {
            // Adding c turns -c * cos, which runs from -c to 0, into a curve that runs from 0 to
            // c.
            return -c * Mathf.Cos(f / t * (Mathf.PI / 2)) + c + s;
        }
        public static float SineInOut(float s, float c, float f, float t)
        {
            if ((f /= t / 2) < 1) return -c / 2 * (Mathf.Cos(Mathf.PI * f / 2) - 1) + s;

            return c / 2 * (Mathf.Sin(Mathf.PI * --f / 2) + 1) + s;
        }
        public static float CubicOut(float s, float c, float f, float t)
        {
            // Same shift to -1..0 as CircOut; cubing and adding 1 gives 0 at the start and 1 at
            // the end.
            return c * ((f = f / t - 1) * f * f + 1) + s;
        }
        public static float CubicIn(float s, float c, float f, float t)
        {
            return c * (f /= t) * f * f + s;
        }
        public static float CubicInOut(float s, float c, float f, float t)
        {
            if ((f /= t / 2) < 1) return c / 2 * f * f * f + s;

            // Subtracting 2 maps the second half to -1..0; the "+ 2" lifts it so the halves meet
            // at c / 2.
            return c / 2 * ((f -= 2) * f * f + 2) + s;
        }
        public static float QuartOut(float s, float c, float f, float t)
        {
            // With f in -1..0, f^4 - 1 runs from 0 to -1, and the leading minus turns this into a
            // rise from 0 to c.
            return -c * ((f = f / t - 1) * f * f * f - 1) + s;
        }
        public static float QuartIn(float s, float c, float f, float t)
        {
            return c * (f /= t) * f * f * f + s;
        }
        public static float QuartInOut(float s, float c, float f, float t)
        {
            if ((f /= t / 2) < 1) return c / 2 * f * f * f * f + s;

            // The fourth power of the shifted f is positive, so this branch subtracts and negates
            // where CubicInOut and QuintInOut add.
            return -c / 2 * ((f -= 2) * f * f * f - 2) + s;
        }
        public static float QuintOut(float s, float c, float f, float t)
        {
            return c * ((f = f / t - 1) * f * f * f * f + 1) + s;
        }
        public static float QuintIn(float s, float c, float f, float t)
        {
            return c * (f /= t) * f * f * f * f + s;
        }
        public static float QuintInOut(float s, float c, float f, float t)
        {
            if ((f /= t / 2) < 1) return c / 2 * f * f * f * f * f + s;

            return c / 2 * ((f -= 2) * f * f * f * f + 2) + s;
        }
        public static float ElasticOut(float s, float c, float f, float t)
        {
            // f becomes a 0..1 fraction, and f = 1 returns the exact end; p is a period of 0.3t
            // and a, a quarter of it, shifts the phase.
            if ((f /= t) == 1) return s + c;

            float p = t * .3f;
            float a = p / 4;

            // f * t turns the fraction back into elapsed time for the sine. At f = 0 the sine is
            // sin(-π/2) = -1, so the value is -c + c + s = s.
            return c * Mathf.Pow(2, -10 * f) * Mathf.Sin((f * t - a) * (2 * Mathf.PI) / p) + c + s;
        }
        public static float ElasticIn(float s, float c, float f, float t)
        {
            if ((f /= t) == 1) return s + c;

            float p = t * .3f;
            float a = p / 4;

            // "--f" makes the exponent run from -10 up to 0, so the oscillation grows toward the
            // end rather than fading.
            return -(c * Mathf.Pow(2, 10 * (--f)) * Mathf.Sin((f * t - a) * (2 * Mathf.PI) / p)) + s;
        }
        public static float ElasticInOut(float s, float c, float f, float t)
        {
            // With f in half-durations, 2 is the end; the period is widened to 0.45t for the
            // combined in-out curve.
            if ((f /= t / 2) == 2) return s + c;

            float p = t * (.3f * 1.5f);
            float a = p / 4;

            if (f < 1) return -.5f * (c * Mathf.Pow(2, 10 * (--f)) * Mathf.Sin((f * t - a) * (2 * Mathf.PI) / p)) + s;

            return c * Mathf.Pow(2, -10 * (--f)) * Mathf.Sin((f * t - a) * (2 * Mathf.PI) / p) * .5f + c + s;
        }
        public static float BounceOut(float s, float c, float f, float t)
        {
            // Four parabolas share the factor 7.5625 (2.75²). The first reaches exactly 1 at f =
            // 1/2.75, and later segments dip to 0.75, 0.9375 and 0.984375 before returning to 1,
            // which produces the shrinking bounces.
            if ((f /= t) < (1 / 2.75f)) return c * (7.5625f * f * f) + s;

            if (f < (2 / 2.75f))
                return c * (7.5625f * (f -= (1.5f / 2.75f)) * f + .75f) + s;

            if (f < (2.5f / 2.75f))
                return c * (7.5625f * (f -= (2.25f / 2.75f)) * f + .9375f) + s;
            else
                return c * (7.5625f * (f -= (2.625f / 2.75f)) * f + .984375f) + s;
        }
        public static float BounceIn(float s, float c, float f, float t)
        {
            // Runs BounceOut with reversed time, t - f, from a start of 0 and subtracts that from
            // c, mirroring the curve so the bounces come first.
            return c - (BounceOut(0, c, t - f, t)) + s;
        }

        public static float BounceInOut(float s, float c, float f, float t)
        {
            if (f < t / 2)
            {
                // The first half runs BounceIn at double speed and halves it, covering 0 to c / 2.
                return BounceIn(0, c, f * 2, t) * .5f + s;
            }
            else
            {
                // The second half restarts time at 0, runs BounceOut at double speed, and offsets
                // by c / 2 so it continues where the first half ended.
                return BounceOut(0, c, f * 2 - t, t) * .5f + c * .5f + s;
            }
        }
        public static float BackOut(float s, float c, float f, float t)
        {
            // 2.70158 is 1.70158 + 1; the cubic term overshoots past s + c before settling, while
            // f = 0 gives s and f = t gives exactly s + c.
            return c * ((f = f / t - 1) * f * (2.70158f * f + 1.70158f) + 1) + s;
        }
        public static float BackIn(float s, float c, float f, float t)
        {
            // At f = t this gives c * (2.70158 - 1.70158) = c; earlier on the value dips below s.
            return c * (f /= t) * f * (2.70158f * f - 1.70158f) + s;
        }
        public static float BackInOut(float s, float c, float f, float t)
        {
            float v = 1.70158f;
            // Only one branch runs per call, so v is scaled by 1.525 exactly once before use.
            if ((f /= t / 2) < 1) return c / 2 * (f * f * (((v *= (1.525f)) + 1) * f - v)) + s;
            return c / 2 * ((f -= 2) * f * (((v *= (1.525f)) + 1) * f + v) + 2) + s;
        }
        /// <summary>
        /// Gives the eased fraction of a 0..1 progress value. Elastic and Back curves can still
        /// return values outside 0..1.
        /// </summary>
        public static float Norm(DESeasingMethod m, float n)
        {
            n = Mathf.Clamp01(n);
            return m(0f, 1f, n, 1f);
        }
        /// <summary>
        /// Converts an end value into a change, so Target(m, 0.5, 10, 30) evaluates the curve from
        /// 10 with a change of 20.
        /// </summary>
        public static float Target(DESeasingMethod m, float n, float s, float e)
        {
            return Change(m, n, s, e - s);
        }
        public static float Change(DESeasingMethod m, float n, float s, float c)
        {
            n = Mathf.Clamp01(n);
            // Passing t = 1 makes n the curve's own fraction, and no division here is ever by
            // zero.
            return m(s, c, n, 1f);
        }
        public static Vector3 Target(DESeasingMethod m, float n, Vector3 s, Vector3 e)
        {
            return Change(m, n, s, e - s);
        }
        public static Vector3 Change(DESeasingMethod m, float n, Vector3 s, Vector3 c)
        {
            n = Mathf.Clamp01(n);
            // One eased fraction scales the whole change vector, so all components follow the same
            // curve.
            return s + Norm(m, n) * c;
        }
        /// <summary>
        /// Maps an enum value to a cached delegate, creating it on first request; an enum value not
        /// listed here gets null.
        /// </summary>
        public static DESeasingMethod Type(DESeasingType easingType) {
            switch (easingType) {
                case DESeasingType.Linear:
                    if (_Linear == null) _Linear = new DESeasingMethod(Linear);
                    return _Linear;

                case DESeasingType.Reverse:
                    if (_Reverse == null) _Reverse = new DESeasingMethod(Reverse);
                    return _Reverse;

                case DESeasingType.ExpoOut:
                    if (_ExpoOut == null) _ExpoOut = new DESeasingMethod(ExpoOut);
                    return _ExpoOut;

                case DESeasingType.ExpoInOut:
                    if (_ExpoInOut == null) _ExpoInOut = new DESeasingMethod(ExpoInOut);
                    return _ExpoInOut;

                case DESeasingType.ExpoIn:
                    if (_ExpoIn == null) _ExpoIn = new DESeasingMethod(ExpoIn);
                    return _ExpoIn;

                case DESeasingType.CircOut:
                    if (_CircOut == null) _CircOut = new DESeasingMethod(CircOut);
                    return _CircOut;

                case DESeasingType.CircInOut:
                    if (_CircInOut == null) _CircInOut = new DESeasingMethod(CircInOut);
                    return _CircInOut;

                case DESeasingType.CircIn:
                    if (_CircIn == null) _CircIn = new DESeasingMethod(CircIn);
                    return _CircIn;

                case DESeasingType.QuadOut:
                    if (_QuadOut == null) _QuadOut = new DESeasingMethod(QuadOut);
                    return _QuadOut;

                case DESeasingType.QuadInOut:
                    if (_QuadInOut == null) _QuadInOut = new DESeasingMethod(QuadInOut);
                    return _QuadInOut;

                case DESeasingType.QuadIn:
                    if (_QuadIn == null) _QuadIn = new DESeasingMethod(QuadIn);
                    return _QuadIn;

                case DESeasingType.SineOut:
                    if (_SineOut == null) _SineOut = new DESeasingMethod(SineOut);
                    return _SineOut;

                case DESeasingType.SineInOut:
                    if (_SineInOut == null) _SineInOut = new DESeasingMethod(SineInOut);
                    return _SineInOut;

                case DESeasingType.SineIn:
                    if (_SineIn == null) _SineIn = new DESeasingMethod(SineIn);
                    return _SineIn;

                case DESeasingType.CubicOut:
                    if (_CubicOut == null) _CubicOut = new DESeasingMethod(CubicOut);
                    return _CubicOut;

                case DESeasingType.CubicInOut:
                    if (_CubicInOut == null) _CubicInOut = new DESeasingMethod(CubicInOut);
                    return _CubicInOut;

                case DESeasingType.CubicIn:
                    if (_CubicIn == null) _CubicIn = new DESeasingMethod(CubicIn);
                    return _CubicIn;

                case DESeasingType.QuartOut:
                    if (_QuartOut == null) _QuartOut = new DESeasingMethod(QuartOut);
                    return _QuartOut;

                case DESeasingType.QuartInOut:
                    if (_QuartInOut == null) _QuartInOut = new DESeasingMethod(QuartInOut);
                    return _QuartInOut;

                case DESeasingType.QuartIn:
                    if (_QuartIn == null) _QuartIn = new DESeasingMethod(QuartIn);
                    return _QuartIn;

                case DESeasingType.QuintOut:
                    if (_QuintOut == null) _QuintOut = new DESeasingMethod(QuintOut);
                    return _QuintOut;

                case DESeasingType.QuintInOut:
                    if (_QuintInOut == null) _QuintInOut = new DESeasingMethod(QuintInOut);
                    return _QuintInOut;

                case DESeasingType.QuintIn:
                    if (_QuintIn == null) _QuintIn = new DESeasingMethod(QuintIn);
                    return _QuintIn;

                case DESeasingType.ElasticOut:
                    if (_ElasticOut == null) _ElasticOut = new DESeasingMethod(ElasticOut);
                    return _ElasticOut;

                case DESeasingType.ElasticInOut:
                    if (_ElasticInOut == null) _ElasticInOut = new DESeasingMethod(ElasticInOut);
                    return _ElasticInOut;

                case DESeasingType.ElasticIn:
                    if (_ElasticIn == null) _ElasticIn = new DESeasingMethod(ElasticIn);
                    return _ElasticIn;

                case DESeasingType.BounceOut:
                    if (_BounceOut == null) _BounceOut = new DESeasingMethod(BounceOut);
                    return _BounceOut;

                case DESeasingType.BounceInOut:
                    if (_BounceInOut == null) _BounceInOut = new DESeasingMethod(BounceInOut);
                    return _BounceInOut;

                case DESeasingType.BounceIn:
                    if (_BounceIn == null) _BounceIn = new DESeasingMethod(BounceIn);
                    return _BounceIn;

                case DESeasingType.BackOut:
                    if (_BackOut == null) _BackOut = new DESeasingMethod(BackOut);
                    return _BackOut;

                case DESeasingType.BackInOut:
                    if (_BackInOut == null) _BackInOut = new DESeasingMethod(BackInOut);
                    return _BackInOut;

                case DESeasingType.BackIn:
                    if (_BackIn == null) _BackIn = new DESeasingMethod(BackIn);
                    return _BackIn;
            }
            return null;
        }
    }
}
