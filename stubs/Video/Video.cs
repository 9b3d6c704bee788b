// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Media.Video and VideoPlayer, and the content
// reader of a video. MonoGame DesktopGL declares Video and VideoPlayer but throws
// NotImplementedException, so these are compiled into Bomber where they take precedence.
// The player plays nothing and gives no frame; Content/videos/trailer.xnb names VideoReader.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>
    /// A video asset; the stand-in holds no frames.
    /// </summary>
    public sealed class Video
    {
    }

    /// <summary>
    /// Plays nothing: GetTexture gives no frame.
    /// </summary>
    public sealed class VideoPlayer
    {
        bool m_isLooped;

        public bool IsLooped
        {
            get { return m_isLooped; }
            set { m_isLooped = value; }
        }

        public void Play(Video a_video)
        {
        }

        public void Stop()
        {
        }

        /// <summary>
        /// No frame: always null.
        /// </summary>
        public Texture2D GetTexture()
        {
            return null;
        }
    }

    /// <summary>
    /// Reads a stand-in Video, which has no data in the .xnb.
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader a_input, Video a_existingInstance)
        {
            return new Video();
        }
    }
}
