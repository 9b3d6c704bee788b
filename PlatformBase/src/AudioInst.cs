using System;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Base
{
    /// <summary>
    /// One set of sounds and musics, addressed by their index in the name lists given to
    /// Initialize. There is no audio pipeline: sounds are `name.wav` and musics `name.ogg` files
    /// under the content root.
    /// </summary>
    public class AudioInst
    {
        private SoundEffect[] m_sounds;
        private Song[] m_musics;

        /// <summary>
        /// Loads the named files; a null list means none.
        /// </summary>
        public void Initialize(ContentManager a_content, string[] a_musicNames, string[] a_soundNames)
        {
            string root = Path.Combine(AppContext.BaseDirectory, a_content.RootDirectory);

            m_musics = new Song[a_musicNames == null ? 0 : a_musicNames.Length];
            for (int i = 0; i < m_musics.Length; i++)
            {
                m_musics[i] = Song.FromUri(a_musicNames[i], new Uri(Path.Combine(root, a_musicNames[i] + ".ogg"), UriKind.Relative));
            }

            m_sounds = new SoundEffect[a_soundNames == null ? 0 : a_soundNames.Length];
            for (int i = 0; i < m_sounds.Length; i++)
            {
                m_sounds[i] = SoundEffect.FromFile(Path.Combine(root, a_soundNames[i] + ".wav"));
            }
        }

        /// <summary>
        /// An id outside this instance's sound list throws.
        /// </summary>
        public void PlaySoundEffect(int a_soundId)
        {
            m_sounds[a_soundId].Play();
        }

        public void PlaySoundEffect(BaseAudio.eSoundID a_soundId)
        {
            PlaySoundEffect((int)a_soundId);
        }

        /// <summary>
        /// Plays the music in a loop.
        /// </summary>
        public void PlayMusic(int a_musicId)
        {
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(m_musics[a_musicId]);
        }

        public void StopMusic()
        {
            MediaPlayer.Stop();
        }

        public void PauseMusic()
        {
            MediaPlayer.Pause();
        }

        public void ResumeMusic()
        {
            MediaPlayer.Resume();
        }
    }
}
