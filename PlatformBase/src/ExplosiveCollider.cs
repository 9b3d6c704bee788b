using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// A collider that explodes at its first hit: it hides, spawns its explosion and makes what it
    /// hit take Damage with its impact shape.
    /// </summary>
    public class ExplosiveCollider : Collider
    {
        private bool m_hasExplosed;

        public ExplosiveCollider(ContentManager content, string pictureName, string collisionName, string impactName)
            : base(content, pictureName, collisionName, impactName)
        {
            m_hasExplosed = false;
        }

        /// <summary>
        /// Explodes once; a later hit changes nothing and returns false. The impact shape is
        /// centred on the collider's centre.
        /// </summary>
        public override bool HandleHit(Collidable a_collidable)
        {
            if (m_hasExplosed)
            {
                return false;
            }
            m_hasExplosed = true;
            Visible = false;
            SpawnExplosion();
            if (ImpactTex != null)
            {
                a_collidable.Damage(ImpactTex, ImpactTextureData, Center);
            }
            return base.HandleHit(a_collidable);
        }

        public virtual void SpawnExplosion()
        {
        }

        public virtual Movable CreateExplosionMovable(ContentManager a_content)
        {
            return null;
        }

        /// <summary>
        /// Gives the explosion its texture updater and centres it on the collider plus the offset.
        /// </summary>
        public void TweakExplosion(Movable a_explosion, LinearTextureUpdater a_textureUpdater, Vector2 a_offset)
        {
            a_explosion.TextureUpdater = a_textureUpdater;
            Vector2 size = Vector2.Zero;
            if (a_explosion.PictureTex != null)
            {
                size = new Vector2(a_explosion.PictureTex.Width, a_explosion.PictureTex.Height);
            }
            a_explosion.LocalPosition = new Vector2(Center.X, Center.Y) + a_offset - size / 2;
        }

        /// <summary>
        /// The world pixel at the middle of the picture.
        /// </summary>
        protected Point Center
        {
            get
            {
                Rectangle rectangle = SpriteRectangle;
                return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
            }
        }

        public bool HasExplosed
        {
            get { return m_hasExplosed; }
        }
    }
}
