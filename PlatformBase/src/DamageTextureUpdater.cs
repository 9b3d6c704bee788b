using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// Shows the composed level picture. Damage clears the landscape pixels under an impact and
    /// draws background, landscape and rock again, so a crater shows the background and rock
    /// stays.
    /// </summary>
    public class DamageTextureUpdater : ITextureUpdater
    {
        private GraphicsDevice m_graphicsDevice;
        private SpriteBatch m_spriteBatch;
        private Texture2D m_backgroundTex;
        private RenderTarget2D m_landscapeTex;
        private Texture2D m_rockTex;
        private Color[] m_landscapeData;
        private RenderTarget2D m_composedTex;
        private Texture2D m_currentTex;

        public DamageTextureUpdater(GraphicsDevice a_graphicsDevice, ContentManager content, SmartSpriteBatch a_spriteBatch,
            Texture2D a_levelTex, Texture2D a_backgroundTex, RenderTarget2D a_landscapeTex, Texture2D a_rockTex)
        {
            m_graphicsDevice = a_graphicsDevice;
            m_spriteBatch = a_spriteBatch;
            m_backgroundTex = a_backgroundTex;
            m_landscapeTex = a_landscapeTex;
            m_rockTex = a_rockTex;
            m_currentTex = a_levelTex;
        }

        /// <summary>
        /// Damage is the only thing that changes the texture, so per-frame updates report false.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            return false;
        }

        /// <summary>
        /// Clears the landscape under the opaque impact pixels, the impact's top-left corner at
        /// a_topLeft in landscape pixels, then composes the picture again.
        /// </summary>
        public void Damage(Texture2D a_impactTex, Color[] a_impactTextureData, Point a_topLeft)
        {
            int width = m_landscapeTex.Width;
            int height = m_landscapeTex.Height;
            // Landscape pixels are read back once and kept. Later damage edits this copy, so
            // changes made to the landscape target by other code after the first read are
            // overwritten at the next upload.
            if (m_landscapeData == null)
            {
                m_landscapeData = new Color[width * height];
                m_landscapeTex.GetData<Color>(m_landscapeData);
            }
            // Impact pixels falling off the landscape are skipped. A 10-wide impact at X -3 clears
            // only columns 0..6.
            for (int j = 0; j < a_impactTex.Height; j++)
            {
                int y = a_topLeft.Y + j;
                if (y < 0 || y >= height)
                {
                    continue;
                }
                for (int i = 0; i < a_impactTex.Width; i++)
                {
                    int x = a_topLeft.X + i;
                    // Only pixels with nonzero alpha clear the landscape. a_impactTextureData is
                    // row by row and must hold at least Width*Height entries of a_impactTex.
                    if (x >= 0 && x < width && a_impactTextureData[j * a_impactTex.Width + i].A != 0)
                    {
                        m_landscapeData[y * width + x] = Color.Transparent;
                    }
                }
            }
            // The whole landscape is uploaded on every call, however small the impact.
            m_landscapeTex.SetData<Color>(m_landscapeData);
            Compose();
        }

        private void Compose()
        {
            // The composed target is made once, at the landscape's size. All three layers are
            // drawn unscaled at (0,0).
            if (m_composedTex == null)
            {
                // PreserveContents keeps the composed picture after the render target is switched
                // back.
                m_composedTex = new RenderTarget2D(m_graphicsDevice, m_landscapeTex.Width, m_landscapeTex.Height,
                    false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            }
            m_graphicsDevice.SetRenderTarget(m_composedTex);
            // Pixels that are transparent in all three layers show black.
            m_graphicsDevice.Clear(Color.Black);
            m_spriteBatch.Begin();
            // Order matters: landscape covers the background, and rock is drawn last so damage
            // never shows through it.
            m_spriteBatch.Draw(m_backgroundTex, Vector2.Zero, Color.White);
            m_spriteBatch.Draw(m_landscapeTex, Vector2.Zero, Color.White);
            m_spriteBatch.Draw(m_rockTex, Vector2.Zero, Color.White);
            m_spriteBatch.End();
            m_graphicsDevice.SetRenderTarget(null);
            // Until the first Damage, CurrentTex is a_levelTex.
            m_currentTex = m_composedTex;
        }

        public Texture2D CurrentTex
        {
            get { return m_currentTex; }
        }
    }
}
