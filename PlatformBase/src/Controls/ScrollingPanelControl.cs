using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace Controls
{
    /// <summary>
    /// A panel taller than the screen, scrolled up and down a step at a time with the menu
    /// directions.
    /// </summary>
    public class ScrollingPanelControl : PanelControl
    {
        const float mc_scrollStep = 75;

        float m_scrollOffset = 0;

        /// <summary>
        /// a_graphicsDevice: the device showing the panel. Controls are placed in the virtual
        /// resolution, so the panel scrolls until its bottom reaches the virtual screen's bottom.
        /// </summary>
        public ScrollingPanelControl(GraphicsDevice a_graphicsDevice)
        {
        }

        public override void HandleInput(InputState a_input, PlayerIndex? a_controllingPlayer)
        {
            float viewHeight = Constants.ms_virtualResolutionHeight;
            float maxOffset = MathHelper.Max(0, Position.Y + Size.Y - viewHeight);

            if (a_input.IsMenuUp(a_controllingPlayer))
                m_scrollOffset = MathHelper.Max(0, m_scrollOffset - mc_scrollStep);
            if (a_input.IsMenuDown(a_controllingPlayer))
                m_scrollOffset = MathHelper.Min(maxOffset, m_scrollOffset + mc_scrollStep);

            base.HandleInput(a_input, a_controllingPlayer);
        }

        public override void Draw(DrawContext context)
        {
            Vector2 origin = context.DrawOffset;
            context.DrawOffset = origin - new Vector2(0, m_scrollOffset);
            base.Draw(context);
            context.DrawOffset = origin;
        }
    }
}
