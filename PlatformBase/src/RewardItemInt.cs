using Microsoft.Xna.Framework;
using BaseDataTypes;

namespace Base
{
    /// <summary>
    /// A counted reward: each occurrence adds one to the shared IntClass, and it unlocks when the
    /// count reaches the threshold.
    /// </summary>
    public class RewardItemInt : BaseRewardItem
    {
        private IntClass m_count;
        private int m_threshold;

        public RewardItemInt(string a_message, Color a_msgColor, Point a_msgPosition, string a_texName,
            string a_name, string a_description, Point a_iconPosition, IntClass a_count, int a_threshold)
            : base(a_message, a_msgColor, a_msgPosition, a_texName, a_name, a_description, a_iconPosition)
        {
            m_count = a_count;
            m_threshold = a_threshold;
        }

        public override bool Unlocked
        {
            get { return m_count.MyInt >= m_threshold; }
        }

        public override bool Process()
        {
            if (Unlocked)
            {
                return false;
            }
            m_count.MyInt++;
            return Unlocked;
        }
    }
}
