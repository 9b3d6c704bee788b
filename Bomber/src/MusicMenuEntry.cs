/*
 * A menu text entry that toggles music. Selecting it flips the static CurrentVolume between ON and
 * OFF, which sets the media player volume and saves all params, and then the entry's text is
 * refreshed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using Base;
using BaseDataTypes;
namespace Bomber
{
    public class MusicMenuEntry : MenuEntryText
    {
        public static VolumeStates CurrentVolume
        {
            get
            {
                // Any volume from 0 to 0.000001 counts as OFF, so a near-zero float still reads as
                // off.
                if (MediaPlayer.Volume >= 0f && MediaPlayer.Volume <= 0.000001f)
                {
                    return VolumeStates.OFF;
                }
                return VolumeStates.ON;
            }
            set
            {
                int val = (int)value;
                // The state's integer value scales the recorded volume, so the resulting volume
                // depends on how VolumeStates numbers its members.
                BaseAudio.SetMediaPlayerVolume(val * BaseAudio.MediaPlayerVolumeRecord);
                GameStateManagementGame.SaveAllparam();
            }
        }

        public MusicMenuEntry(SpriteFont a_font, int a_entryPadding)
            : base(GetMenuEntryText(), a_font, a_entryPadding)
        {
            Selected += MusicMenuEntrySelected;
        }

        static string GetMenuEntryText()
        {
            // The enum's member name is appended, giving text such as "Music is ON".
            return "Music is " + CurrentVolume;
        }

        void MusicMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (CurrentVolume == VolumeStates.OFF)
            {
                CurrentVolume = VolumeStates.ON;
            }
            else
            {
                CurrentVolume = VolumeStates.OFF;
            }
            Text = GetMenuEntryText();
        }
    }
}
