/*
 * Plain data record: a point, a time in milliseconds, an x delta and a time delta.
 */
using Microsoft.Xna.Framework;

namespace Bomber
{
    public class DebugStruct
    {
        public Point MyPoint;
        public double TimeMs;
        public int DeltaX;
        public double DeltaTimeMs;
    }
}
