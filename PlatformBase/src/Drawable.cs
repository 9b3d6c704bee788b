using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A picture in the world, drawn through a display window; its texture updater, when set,
    /// chooses the texture shown.
    /// </summary>
    public class Drawable
    {
        private Texture2D m_pictureTex;
        private bool m_visible;
        private ITextureUpdater m_textureUpdater;
        private Color m_tintColor;
        private SpriteEffects m_currentSpriteEffects;
        private bool m_offseted;

        /// <summary>
        /// A null or empty picture name means no picture.
        /// </summary>
        public Drawable(ContentManager a_content, string a_pictureName)
        {
            m_visible = true;
            m_tintColor = Color.White;
            m_currentSpriteEffects = SpriteEffects.None;
            m_offseted = false;
            if (!string.IsNullOrEmpty(a_pictureName))
            {
                m_pictureTex = a_content.Load<Texture2D>(a_pictureName);
            }
        }

        public virtual bool Update(GameTime gameTime)
        {
            if (m_textureUpdater != null)
            {
                m_textureUpdater.Update(gameTime);
            }
            return true;
        }

        /// <summary>
        /// Draws the texture updater's current texture, or else the picture, at the sprite's place.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            if (!Visible)
            {
                return;
            }
            Texture2D texture = CurrentTexture;
            if (texture == null)
            {
                return;
            }
            Rectangle world = OffsetedSpriteRectangle;
            world.Width = texture.Width;
            world.Height = texture.Height;
            Rectangle destination;
            a_displayWindow.TransformSpriteRectangle(world, out destination, false);
            spriteBatch.Draw(texture, destination, null, TintColor, 0.0f, Vector2.Zero, CurrentSpriteEffects, 0.0f);
        }

        /// <summary>
        /// The texture updater's current texture when it has one, else the picture.
        /// </summary>
        public Texture2D CurrentTexture
        {
            get
            {
                if (m_textureUpdater != null && m_textureUpdater.CurrentTex != null)
                {
                    return m_textureUpdater.CurrentTex;
                }
                return m_pictureTex;
            }
        }

        /// <summary>
        /// Top-left pixel of the sprite in the world; a plain drawable sits at the origin.
        /// </summary>
        protected virtual Point SpritePosition
        {
            get { return Point.Zero; }
        }

        /// <summary>
        /// The picture's rectangle in the world, its top-left corner at the sprite's position.
        /// </summary>
        public Rectangle SpriteRectangle
        {
            get
            {
                Point position = SpritePosition;
                if (m_pictureTex == null)
                {
                    return new Rectangle(position.X, position.Y, 0, 0);
                }
                return new Rectangle(position.X, position.Y, m_pictureTex.Width, m_pictureTex.Height);
            }
        }

        /// <summary>
        /// Where the picture is drawn: the sprite rectangle, centred on the sprite's position when
        /// Offseted is set.
        /// </summary>
        public Rectangle OffsetedSpriteRectangle
        {
            get
            {
                Rectangle rectangle = SpriteRectangle;
                if (m_offseted)
                {
                    rectangle.X -= rectangle.Width / 2;
                    rectangle.Y -= rectangle.Height / 2;
                }
                return rectangle;
            }
        }

        public Texture2D PictureTex
        {
            get { return m_pictureTex; }
            protected set { m_pictureTex = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public ITextureUpdater TextureUpdater
        {
            get { return m_textureUpdater; }
            set { m_textureUpdater = value; }
        }

        public Color TintColor
        {
            get { return m_tintColor; }
            set { m_tintColor = value; }
        }

        public SpriteEffects CurrentSpriteEffects
        {
            get { return m_currentSpriteEffects; }
            set { m_currentSpriteEffects = value; }
        }

        /// <summary>
        /// Draw the picture centred on the position instead of from its top-left corner; off by
        /// default.
        /// </summary>
        public bool Offseted
        {
            get { return m_offseted; }
            set { m_offseted = value; }
        }
    }
}
