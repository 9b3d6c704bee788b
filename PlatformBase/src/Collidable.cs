using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// A movable with a collision map. Colliders touch it through its collision updater; a contact
    /// runs HandleContact, and an impact carves Damage into the map.
    /// </summary>
    public class Collidable : Movable
    {
        /// <summary>
        /// The three colours a contact is made on; Level marks its solid ground in Blue, and the
        /// sprites' collision textures are drawn in HitCollisionColor.
        /// </summary>
        public static readonly Color NormalCollisionColor = Color.Blue;
        public static readonly Color HitCollisionColor = new Color(255, 0, 0, 255);
        public static readonly Color AnchorColor = new Color(0, 255, 0, 255);

        private Texture2D m_collisionTex;
        private Color[] m_collisionColorArray;
        private ICollisionUpdater m_collisionUpdater;

        /// <summary>
        /// A null or empty collision name lets the picture stand in for the collision texture.
        /// </summary>
        public Collidable(ContentManager a_content, string a_pictureName, string a_collisionName)
            : base(a_content, a_pictureName)
        {
            Texture2D collisionTex = null;
            if (!string.IsNullOrEmpty(a_collisionName))
            {
                collisionTex = a_content.Load<Texture2D>(a_collisionName);
            }
            InitCollision(collisionTex);
        }

        public Collidable(ContentManager a_content, Texture2D a_pictureTex, Texture2D a_collisionTex)
            : base(a_content, a_pictureTex)
        {
            InitCollision(a_collisionTex);
        }

        private void InitCollision(Texture2D a_collisionTex)
        {
            if (a_collisionTex != null)
            {
                m_collisionTex = a_collisionTex;
                m_collisionColorArray = new Color[m_collisionTex.Width * m_collisionTex.Height];
                m_collisionTex.GetData<Color>(m_collisionColorArray);
            }
            else
            {
                m_collisionTex = PictureTex;
                ExtractCollisionColorArrayFromTexture();
            }
        }

        /// <summary>
        /// Builds the collision map from the picture: every opaque pixel becomes
        /// NormalCollisionColor, the others transparent.
        /// </summary>
        public virtual void ExtractCollisionColorArrayFromTexture()
        {
            Color[] source = new Color[PictureTex.Width * PictureTex.Height];
            PictureTex.GetData<Color>(source);
            m_collisionColorArray = new Color[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                m_collisionColorArray[i] = (source[i].A != 0) ? NormalCollisionColor : Color.Transparent;
            }
        }

        /// <summary>
        /// Nothing happens when either side is hidden; else the collision updater tests the
        /// collider and a contact runs HandleContact.
        /// </summary>
        public void Collide(Collider a_collider)
        {
            if (!Visible || !a_collider.Visible)
            {
                return;
            }
            m_collisionUpdater.CurrentCollider = a_collider;
            if (m_collisionUpdater.Update(null))
            {
                CollisionStruct collisionStruct = m_collisionUpdater.GetCollisionStruct();
                HandleContact(a_collider, ref collisionStruct);
            }
        }

        /// <summary>
        /// Records the contact on the collider and lets the collider handle the hit; returns what
        /// the collider's HandleHit returns.
        /// </summary>
        public virtual bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            a_collider.AddCollisionStruct(collisionStruct);
            a_collider.IsColliding = true;
            return a_collider.HandleHit(this);
        }

        /// <summary>
        /// Removes the collision pixels under the opaque pixels of the impact shape, whose centre
        /// lands on a_position (world), and carves the same shape out of the picture when the
        /// texture updater is a DamageTextureUpdater.
        /// </summary>
        public virtual void Damage(Texture2D a_impactTex, Color[] a_impactTextureData, Point a_position)
        {
            int width = m_collisionTex.Width;
            int height = m_collisionTex.Height;
            Point topLeft = new Point(a_position.X - a_impactTex.Width / 2 - WorldPosition.X,
                                      a_position.Y - a_impactTex.Height / 2 - WorldPosition.Y);
            for (int j = 0; j < a_impactTex.Height; j++)
            {
                int y = topLeft.Y + j;
                if (y < 0 || y >= height)
                {
                    continue;
                }
                for (int i = 0; i < a_impactTex.Width; i++)
                {
                    int x = topLeft.X + i;
                    if (x >= 0 && x < width && a_impactTextureData[j * a_impactTex.Width + i].A != 0)
                    {
                        m_collisionColorArray[y * width + x] = Color.Transparent;
                    }
                }
            }

            DamageTextureUpdater damageTextureUpdater = TextureUpdater as DamageTextureUpdater;
            if (damageTextureUpdater != null)
            {
                damageTextureUpdater.Damage(a_impactTex, a_impactTextureData, topLeft);
            }
        }

        public Texture2D CollisionTex
        {
            get { return m_collisionTex; }
        }

        public Color[] CollisionColorArray
        {
            get { return m_collisionColorArray; }
            set { m_collisionColorArray = value; }
        }

        public ICollisionUpdater CollisionUpdater
        {
            get { return m_collisionUpdater; }
            set { m_collisionUpdater = value; }
        }
    }
}
