using Microsoft.Xna.Framework;
using Controls;
using Bomber;

namespace Bomber
{
    /// <summary>
    /// Control to display a Rank
    /// </summary>
    public class RankControl : Control
    {
        /// <summary>
        ///  ctor
        /// </summary>
        public RankControl()
            : this(null, Vector2.Zero, 1.0f)
        {
        }
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="a_rankDisplay">Rank to display</param>
        /// <param name="position"></param>
        /// <param name="a_scale"></param>
        public RankControl(RankDisplay a_rankDisplay, Vector2 position, float a_scale)
        {
            // Set through the properties so InvalidateAutoSize runs; the parameterless constructor
            // leaves the display null.
            CurrentRankDisplay = a_rankDisplay;
            this.Position = position;
            Scale = a_scale;
        }
        /// <summary>
        /// Draw this control
        /// </summary>
        /// <param name="context"></param>
        public override void Draw(DrawContext context)
        {
            base.Draw(context);
            // m_rankDisplay must be set before drawing; a control built with the parameterless
            // constructor throws here.
            m_rankDisplay.Draw(context.SpriteBatch, context.DrawOffset, m_scale, Color.White);
        }

        /// <summary>
        /// Computes the size according to image
        /// </summary>
        /// <returns></returns>
        public override Vector2 ComputeSize()
        {
            // Size is the texture size times the scale, so a 64x32 image at scale 2 gives 128x64.
            return m_rankDisplay.GetTextureSize()*m_scale;
        }

        /// <summary>
        /// rank to display
        /// </summary>
        public RankDisplay CurrentRankDisplay
        {
            get
            {
                return m_rankDisplay;
            }
            set
            {
                // The layout is only invalidated on a real change, which avoids needless
                // re-layouts.
                if (m_rankDisplay != value)
                {
                    m_rankDisplay = value;
                    this.InvalidateAutoSize();
                }
            }
        }

        /// <summary>
        /// scaling factor
        /// </summary>
        public float Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                if (m_scale != value)
                {
                    m_scale = value;
                    this.InvalidateAutoSize();
                }
            }
        }

        RankDisplay m_rankDisplay;
        float m_scale;
    }
}
