/*
 * Shows every exception message ExceptionHandler has recorded as a popup: a yellow count line,
 * then one white line per message, stacked downward from (64, 64) at the given scale. A menu
 * cancel from the controlling player plays the cancel sound and leaves.
 */
using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// Lists the exceptions ExceptionHandler has recorded, over a black backdrop; cancel leaves.
    /// </summary>
    public class ExceptionInfosScreen : GameScreen
    {
        float m_scale;

        /// <summary>
        /// a_scale: size of the text.
        /// </summary>
        public ExceptionInfosScreen(float a_scale)
        {
            m_scale = a_scale;
            // As a popup, the screens below stay drawn beneath the darkened backdrop.
            IsPopup = true;
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_MenuCancel);
                // No off transition time is set, so ExitScreen removes the screen at once.
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha);

            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Vector2 position = new Vector2(64, 64);
            string title = "Exceptions: " + ExceptionHandler.ExceptionInfos.Count;

            spriteBatch.Begin();
            spriteBatch.ScaledDrawString(ScreenManager.Font, title, position, Color.Yellow, 0, Vector2.Zero, m_scale);
            // Each line moves down by its measured height times the scale, e.g. 30 px at 0.5 gives
            // 15 px.
            position.Y += ScreenManager.Font.MeasureString(title).Y * m_scale;
            foreach (string info in ExceptionHandler.ExceptionInfos)
            {
                spriteBatch.ScaledDrawString(ScreenManager.Font, info, position, Color.White, 0, Vector2.Zero, m_scale);
                position.Y += ScreenManager.Font.MeasureString(info).Y * m_scale;
            }
            spriteBatch.End();
        }
    }
}
