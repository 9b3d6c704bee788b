/*
 * Holds one shared audio instance, loaded from a fixed list of sound asset paths. A sound is
 * played by casting an ESoundEffect value to int, as the bomb drop does, so each enum value
 * indexes the path at the same position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Base;
using PlatformBase;

namespace Bomber
{
    /// <summary>
    /// Values run up from 0 in steps of one. A new effect needs an enum value and a path inserted
    /// at the same position; otherwise later indices shift onto the wrong sound.
    /// </summary>
    public enum ESoundEffect
    {
        dropBomb_1 = 0,
        dropBomb_2,
        dropBomb_3,
        dropBomb_4,
        dropLaser,
        crashStartSndEff,
        bombExplosion_1,
        bombExplosion_2,
        bombExplosion_3,
        bombExplosion_4,
        bombHostages,
        cutGas,
        foxie_allright,
        foxie_destroyed,
        foxie_excellent,
        foxie_good,
        foxie_great,
        foxie_groovy,
        foxie_nice,
        foxie_okay,
        foxie_perfect,
        foxie_spoton,
        foxie_thatsit,
        foxie_welldone,
        foxie_yes,
        menuLockedLevelSelect
    };

    public static class BomberAudio
    {
        /// <summary>
        /// Twenty-six paths, one per ESoundEffect value, in enum order.
        /// </summary>
        static private string[] soundNames = 
        { 
            "audio/waves/sounds/dropBomb_1",
            "audio/waves/sounds/dropBomb_2",
            "audio/waves/sounds/dropBomb_3",
            "audio/waves/sounds/dropBomb_4",
            "audio/waves/sounds/dropLaser",
            "audio/waves/sounds/crashStart",
            "audio/waves/sounds/bombExplosion_1",
            "audio/waves/sounds/bombExplosion_2",
            "audio/waves/sounds/bombExplosion_3",
            "audio/waves/sounds/bombExplosion_4",
            "audio/waves/sounds/bombHostages",
            "audio/waves/sounds/cutGas",
            "audio/waves/sounds/foxie/f_allright",
            "audio/waves/sounds/foxie/f_destroyed",
            "audio/waves/sounds/foxie/f_excellent",
            "audio/waves/sounds/foxie/f_good",
            "audio/waves/sounds/foxie/f_great",
            "audio/waves/sounds/foxie/f_groovy",
            "audio/waves/sounds/foxie/f_nice",
            "audio/waves/sounds/foxie/f_okay",
            "audio/waves/sounds/foxie/f_perfect",
            "audio/waves/sounds/foxie/f_spoton",
            "audio/waves/sounds/foxie/f_thatsit",
            "audio/waves/sounds/foxie/f_welldone",
            "audio/waves/sounds/foxie/f_yes",
            "audio/waves/sounds/menuLockedLevelSelect"
        };

        public static Base.AudioInst Instance;

        /// <summary>
        /// Must run before Instance is used; the game calls it during its own Initialize. Each call
        /// replaces Instance with a new one.
        /// </summary>
        public static void Initialize(ContentManager a_content)
        {
            Instance = new Base.AudioInst();
            Instance.Initialize(a_content, null, soundNames);
        }
    }
}
