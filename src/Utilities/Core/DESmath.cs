/*
 * Small numeric helpers: mapping a value into or out of a 0..1 range, rotating a point around a
 * pivot, and the angle of the line between two points.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{
    public static class DESmath
    {
        public static float Relative(float minValue, float maxValue, float currentValue)
        {
            // Equal bounds would divide by zero, so 0 is returned; bounds given in either order
            // are swapped. Example: (20, 10, 15) gives 0.5.
            if (minValue == maxValue)
            {
                return 0f;
            }

            if (minValue > maxValue)
            {
                var v = minValue;
                minValue = maxValue;
                maxValue = v;
            }

            // Values outside the range also return 0 rather than being clamped.
            if (minValue > currentValue || currentValue > maxValue)
            {
                return 0f;
            }

            return (currentValue - minValue)/(maxValue - minValue);
        }

        public static float Scale(float minValue, float maxValue, float currentValue)
        {
            // Not clamped, so a currentValue above 1 goes past maxValue.
            return minValue + (maxValue - minValue)*currentValue;
        }

        public static Vector3 Rotate(Vector3 point, Vector3 pivot, Vector3 angles)
        {
            Vector3 localpoint = point - pivot;            
            localpoint = Quaternion.Euler(angles) * localpoint;            
            return localpoint + pivot;
        }

        public static float Radian(Vector3 vec1, Vector3 vec2)
        {
            return Mathf.Atan2((vec2.y - vec1.y), (vec2.x - vec1.x));
        }

        public static float Degree(Vector3 vec1, Vector3 vec2)
        {
            var radian = Radian(vec1, vec2);

            var degree = radian * 180 / Mathf.PI;
            // Atan2 returns -π..π, so negative angles are shifted into 0..360; -90° becomes 270°.
            if (degree < 0)
            {
                degree += 360;
            }

            return degree;
        }
    }
}
