using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// A drawable with a position, moved by its position updater while the gameplay clock runs.
    /// </summary>
    public class Movable : Drawable
    {
        private IPositionUpdater m_positionUpdater;
        private Vector2 m_localPosition;

        public Movable(ContentManager a_content, string a_pictureName)
            : base(a_content, a_pictureName)
        {
        }

        public Movable(ContentManager a_content, Texture2D a_pictureTex)
            : base(a_content, null)
        {
            PictureTex = a_pictureTex;
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (m_positionUpdater != null && !Time.IsPaused)
            {
                m_positionUpdater.Update(gameTime);
                LocalPosition = m_positionUpdater.GetPosition();
            }
            return true;
        }

        /// <summary>
        /// Setting an updater puts the movable at the updater's position at once.
        /// </summary>
        public IPositionUpdater PositionUpdater
        {
            get { return m_positionUpdater; }
            set
            {
                m_positionUpdater = value;
                if (m_positionUpdater != null)
                {
                    LocalPosition = m_positionUpdater.GetPosition();
                }
            }
        }

        public virtual Vector2 LocalPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        /// <summary>
        /// The top-left pixel in the world.
        /// </summary>
        public Point WorldPosition
        {
            get { return new Point((int)Math.Floor(LocalPosition.X), (int)Math.Floor(LocalPosition.Y)); }
        }

        protected override Point SpritePosition
        {
            get { return WorldPosition; }
        }
    }
}
