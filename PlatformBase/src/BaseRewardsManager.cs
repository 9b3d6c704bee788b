using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// Rewards in slots: a subclass sizes m_rewardsArray, loads m_msgBackground and registers
    /// every slot before calling Initialize. Each manager has its own array.
    /// </summary>
    public class BaseRewardsManager
    {
        private const double mc_msgDurationMs = 3000;

        protected BaseRewardItem[] m_rewardsArray;
        protected Texture2D m_msgBackground;

        private ScreenManager m_screenManager;
        private Queue<BaseRewardItem> m_messages = new Queue<BaseRewardItem>();
        private double m_msgTimeMs;

        /// <summary>
        /// Loads each registered reward's texture.
        /// </summary>
        public virtual void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {
            m_screenManager = a_screenManager;
            foreach (BaseRewardItem reward in m_rewardsArray)
            {
                reward.m_texture = a_content.Load<Texture2D>(reward.m_texName);
            }
        }

        public void RegisterReward(int a_index, BaseRewardItem a_reward)
        {
            m_rewardsArray[a_index] = a_reward;
        }

        /// <summary>
        /// Counts one occurrence for the reward in slot a_index; if that unlocks it, its message is
        /// queued for DrawMessage.
        /// </summary>
        public void ProcessReward(int a_index)
        {
            BaseRewardItem reward = m_rewardsArray[a_index];
            if (reward.Process())
            {
                m_messages.Enqueue(reward);
            }
        }

        /// <summary>
        /// Shows the oldest queued message over the message background for a few seconds, then
        /// the next one.
        /// </summary>
        public void DrawMessage(GameTime a_gameTime)
        {
            if (m_messages.Count == 0)
            {
                return;
            }
            m_msgTimeMs += a_gameTime.ElapsedGameTime.TotalMilliseconds;
            if (m_msgTimeMs > mc_msgDurationMs)
            {
                m_messages.Dequeue();
                m_msgTimeMs = 0;
                return;
            }

            BaseRewardItem reward = m_messages.Peek();
            SmartSpriteBatch spriteBatch = m_screenManager.SpriteBatch;
            SpriteFont font = m_screenManager.Font;
            Vector2 textPosition = new Vector2(reward.m_msgPosition.X, reward.m_msgPosition.Y);
            // The background is centred on the text.
            Vector2 backgroundPosition = textPosition + font.MeasureString(reward.m_message) / 2
                - new Vector2(m_msgBackground.Width, m_msgBackground.Height) / 2;

            spriteBatch.Begin();
            spriteBatch.ScaledDraw(m_msgBackground, backgroundPosition, null, Color.White, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(font, reward.m_message, textPosition, reward.m_msgColor);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws every reward's icon (unlocked ones lit, locked ones dim) with its name and
        /// description below, into the sprite batch the calling screen has begun.
        /// </summary>
        public void DrawInRewardScreen()
        {
            SmartSpriteBatch spriteBatch = m_screenManager.SpriteBatch;
            SpriteFont font = m_screenManager.Font;
            foreach (BaseRewardItem reward in m_rewardsArray)
            {
                Color color = reward.Unlocked ? Color.White : new Color(64, 64, 64);
                Vector2 position = new Vector2(reward.m_iconPosition.X, reward.m_iconPosition.Y);
                spriteBatch.ScaledDraw(reward.m_texture, position, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);

                position.Y += reward.m_texture.Height;
                spriteBatch.ScaledDrawString(font, reward.m_name, position, color, 0, Vector2.Zero, 0.5f);
                position.Y += font.LineSpacing * 0.5f;
                spriteBatch.ScaledDrawString(font, reward.m_description, position, color, 0, Vector2.Zero, 0.5f);
            }
        }
    }
}
