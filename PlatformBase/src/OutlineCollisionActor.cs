using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// A collidable registered in the cluster cells its sprite covers, following its moves, and
    /// tested with an OutlineCollisionUpdater.
    /// </summary>
    public class OutlineCollisionActor : Collidable, Clusterizable
    {
        private ClusterSet m_clusterSet;
        private Rectangle m_clusterRectangle;

        public OutlineCollisionActor(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet)
            : base(content, pictureName, collisionName)
        {
            Register(clusterSet);
        }

        public OutlineCollisionActor(ContentManager content, Texture2D a_pictureTex, Texture2D a_collisionTex, ClusterSet clusterSet)
            : base(content, a_pictureTex, a_collisionTex)
        {
            Register(clusterSet);
        }

        private void Register(ClusterSet a_clusterSet)
        {
            CollisionUpdater = new OutlineCollisionUpdater(this);
            m_clusterSet = a_clusterSet;
            m_clusterRectangle = SpriteRectangle;
            m_clusterSet.Add(this, m_clusterRectangle);
        }

        public override Vector2 LocalPosition
        {
            get { return base.LocalPosition; }
            set
            {
                base.LocalPosition = value;
                // The base constructor may set a position before the cluster set is known.
                if (m_clusterSet != null)
                {
                    Rectangle rectangle = SpriteRectangle;
                    m_clusterSet.Move(this, m_clusterRectangle, rectangle);
                    m_clusterRectangle = rectangle;
                }
            }
        }
    }
}
