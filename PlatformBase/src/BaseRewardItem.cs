using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A reward: the message shown when it unlocks, and its icon, name and description on the
    /// rewards screen.
    /// </summary>
    public abstract class BaseRewardItem
    {
        internal string m_message;
        internal Color m_msgColor;
        internal Point m_msgPosition;
        internal string m_texName;
        internal string m_name;
        internal string m_description;
        internal Point m_iconPosition;
        internal Texture2D m_texture;

        protected BaseRewardItem(string a_message, Color a_msgColor, Point a_msgPosition, string a_texName,
            string a_name, string a_description, Point a_iconPosition)
        {
            m_message = a_message;
            m_msgColor = a_msgColor;
            m_msgPosition = a_msgPosition;
            m_texName = a_texName;
            m_name = a_name;
            m_description = a_description;
            m_iconPosition = a_iconPosition;
        }

        public abstract bool Unlocked { get; }

        /// <summary>
        /// Counts one occurrence; true when this unlocks the reward.
        /// </summary>
        public abstract bool Process();
    }
}
