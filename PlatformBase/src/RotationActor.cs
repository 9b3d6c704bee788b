using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// An outline actor drawn turned by Rotation radians about its rotation centre (pixels in its
    /// picture). The collision map does not turn.
    /// </summary>
    public class RotationActor : OutlineCollisionActor
    {
        protected float m_speed;
        private float m_rotation;
        private Collider m_collider;
        private Vector2 m_rotationCenter;

        public RotationActor(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, float a_speed, int a_rotationCenterX, int a_rotationCenterY)
            : base(content, pictureName, collisionName, clusterSet)
        {
            m_collider = a_collider;
            m_speed = a_speed;
            m_rotationCenter = new Vector2(a_rotationCenterX, a_rotationCenterY);
        }

        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            if (!Visible)
            {
                return;
            }
            Texture2D texture = CurrentTexture;
            Rectangle world = OffsetedSpriteRectangle;
            Rectangle destination;
            a_displayWindow.TransformSpriteRectangle(world, out destination, false);
            // With a destination rectangle the origin is in texture pixels and lands on the
            // rectangle's position, so the position is moved onto the rotation centre.
            float scale = (float)destination.Width / world.Width;
            destination.X += (int)(m_rotationCenter.X * scale);
            destination.Y += (int)(m_rotationCenter.Y * scale);
            spriteBatch.Draw(texture, destination, null, TintColor, m_rotation, m_rotationCenter, CurrentSpriteEffects, 0.0f);
        }

        public float Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }
    }
}
