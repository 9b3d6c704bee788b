using Microsoft.Xna.Framework.Content;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// The platform layer's music: music 0 is the ending theme.
    /// </summary>
    public class PlatformBaseAudio
    {
        private static string[] ms_musicNames =
        {
            "audio/music/ending"
        };

        public static AudioInst Instance;

        public static void Initialize(ContentManager a_content)
        {
            Instance = new AudioInst();
            Instance.Initialize(a_content, ms_musicNames, null);
        }
    }
}
