/*
 * A chaser whose items are plain Movable sprites loaded from one picture name. The base
 * constructor runs before m_content and m_pictureName are set, and AllocateItem needs both. For
 * that reason the factory Create calls Initialize only once construction has finished, and the
 * protected constructor stops outside code from skipping that step.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class MovableChaser : IChaser
    {
        private ContentManager m_content;
        private string m_pictureName;

        public static MovableChaser Create(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs,
            int a_nbItems, ITextureUpdater a_textureUpdater, string a_pictureName)
        {
            MovableChaser chaser = new MovableChaser(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater, a_pictureName);
            chaser.Initialize();
            return chaser;
        }

        protected MovableChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs,
            int a_nbItems, ITextureUpdater a_textureUpdater, string a_pictureName)
            : base(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater)
        {
            m_content = a_content;
            m_pictureName = a_pictureName;
        }

        public override Movable AllocateItem()
        {
            return new Movable(m_content, m_pictureName);
        }
    }
}
