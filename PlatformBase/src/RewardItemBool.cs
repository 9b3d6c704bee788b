/*
 * Unlocks a reward once: Process sets the shared flag and reports whether this call was the one
 * that unlocked it.
 */
using Microsoft.Xna.Framework;
using BaseDataTypes;

namespace Base
{
    /// <summary>
    /// A reward unlocked by a single occurrence; its state is the shared BoolClass.
    /// </summary>
    public class RewardItemBool : BaseRewardItem
    {
        private BoolClass m_unlocked;

        public RewardItemBool(string a_message, Color a_msgColor, Point a_msgPosition, string a_texName,
            string a_name, string a_description, Point a_iconPosition, BoolClass a_unlocked)
            : base(a_message, a_msgColor, a_msgPosition, a_texName, a_name, a_description, a_iconPosition)
        {
            m_unlocked = a_unlocked;
        }

        public override bool Unlocked
        {
            // The flag is read on every access, so a change made through another holder of the
            // same BoolClass shows at once.
            get { return m_unlocked.MyBool; }
        }

        public override bool Process()
        {
            // A reward that is already unlocked returns false, so repeated calls report the unlock
            // only once.
            if (m_unlocked.MyBool)
            {
                return false;
            }
            m_unlocked.MyBool = true;
            return true;
        }
    }
}
