namespace Base
{
    /// <summary>
    /// The gameplay clock: movables' position updaters advance only while it runs. Pauses nest,
    /// so a pause menu resumed after a crash leaves the level frozen.
    /// </summary>
    public static class Time
    {
        private static int ms_pauseCount;

        public static void Reset()
        {
            ms_pauseCount = 0;
        }

        public static void Pause()
        {
            ms_pauseCount++;
        }

        public static void Resume()
        {
            if (ms_pauseCount > 0)
            {
                ms_pauseCount--;
            }
        }

        public static bool IsPaused
        {
            get { return ms_pauseCount > 0; }
        }
    }
}
