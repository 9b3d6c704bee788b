using System;

namespace Highscores2
{
    public static class Timing
    {
        /// <summary>
        /// The current local time, in ticks.
        /// </summary>
        public static long NowTicks
        {
            get { return DateTime.Now.Ticks; }
        }
    }
}
