using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Base
{
    /// <summary>
    /// Musics of BaseAudio, in the order of its music names.
    /// </summary>
    public enum BaseMusics
    {
        Theme1
    }

    /// <summary>
    /// The engine's own menu sounds and title music, and the music volume.
    /// </summary>
    public class BaseAudio
    {
        /// <summary>
        /// Order must match ms_soundNames.
        /// </summary>
        public enum eSoundID
        {
            SFX_SilderMenu,
            SFX_MenuSelect,
            SFX_MenuCancel,
            SFX_MenuClick,
            SFX_MenuChangeSelection
        }

        private static string[] ms_soundNames =
        {
            "audio/waves/sounds/menu/slider",
            "audio/waves/sounds/menu/select",
            "audio/waves/sounds/menu/cancel",
            "audio/waves/sounds/menu/click",
            "audio/waves/sounds/menu/changeSelection"
        };

        private static string[] ms_musicNames =
        {
            "audio/music/theme1"
        };

        public static AudioInst Instance;

        /// <summary>
        /// The volume music plays at when it is on.
        /// </summary>
        public static float MediaPlayerVolumeRecord = 1.0f;

        public static void Initialize(ContentManager a_content)
        {
            Instance = new AudioInst();
            Instance.Initialize(a_content, ms_musicNames, ms_soundNames);
        }

        public static bool MediaPlayerIsPlaying(BaseMusics a_music)
        {
            return MediaPlayer.State == MediaState.Playing
                && MediaPlayer.Queue.ActiveSong != null
                && MediaPlayer.Queue.ActiveSong.Name == ms_musicNames[(int)a_music];
        }

        public static void SetMediaPlayerVolume(float a_volume)
        {
            MediaPlayer.Volume = a_volume;
        }
    }
}
