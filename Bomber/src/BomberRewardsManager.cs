/*
 * Registers the game's six awards with the base rewards manager and turns game events into reward
 * checks. Initialize fills the reward slots with five boolean awards and one counted bomb-drop
 * award, each bound to its value in the shared GamerProgression, and it must run before any event
 * method. The event methods each decide which slot applies and pass its index to ProcessReward in
 * the base class.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Highscores2;


namespace Bomber
{
    /// <summary>
    /// Rewards are registered in slots indexed by ERewardStatus, and there are 6 slots.
    /// </summary>
    public class BomberRewardsManager : Base.BaseRewardsManager
    {
        #region Initialization

        #region Constants
        /// <summary>
        /// Threshold for the counted BomberMan award; it is also shown in that award's description
        /// text.
        /// </summary>
        private const int mc_nbBombsToBeBomberMan = 5000;
        /// <summary>
        /// Score-board size, used both in the BornLeader description and as the last argument to
        /// the highscore query.
        /// </summary>
        private const int mc_nbScoresToBeLeader = 20;
        #endregion

        public override void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {


            // The array size must cover every ERewardStatus value passed to RegisterReward below.
            m_rewardsArray = new BaseRewardItem[(int)ERewardStatus.Count];
            m_msgBackground = a_content.Load<Texture2D>("textures/frontend/rewardMsgBackground");

            // fill rewards map
            RegisterReward((int)ERewardStatus.WarHero, new RewardItemBool("You unlocked the - TRUE HERO - reward !!!",
                Color.White, new Point(230, 90), "textures/rewards/reward_disco",
                "WarHero", "Finish the game with any rank", new Point(514, 128), GamerProgression.ms_gamerProgression.Rewards.WarHero));

            RegisterReward((int)ERewardStatus.General, new RewardItemBool("You unlocked the - GENERAL - reward !!!",
                 Color.White, new Point(230, 90), "textures/rewards/reward_general",
                "General", "Finish the game with the General rank", new Point(550, 411), GamerProgression.ms_gamerProgression.Rewards.General));

            RegisterReward((int)ERewardStatus.Marshal, new RewardItemBool("You unlocked the - MARSHAL - reward !!!",
                Color.White, new Point(230, 90), "textures/rewards/reward_marshall",
                "Marshal", "Finish the game with the Marshal rank", new Point(863, 143), GamerProgression.ms_gamerProgression.Rewards.Marshal));

            RegisterReward((int)ERewardStatus.MustacheTrimer, new RewardItemBool("You unlocked the - MUSTACHE GONE - reward !!!",
                Color.White, new Point(230, 90), "textures/rewards/reward_mustache",
               "MustacheTrimer", "Bomb Colonel Fat Mustache", new Point(241, 112), GamerProgression.ms_gamerProgression.Rewards.MustacheTrimer));

            RegisterReward((int)ERewardStatus.BornLeader, new RewardItemBool("You unlocked the - BORN LEADER - reward !!!",

            Color.White, new Point(230, 90), "textures/rewards/reward_leader",
            "BornLeader", "Enter " + mc_nbScoresToBeLeader + " scores in the local score board", new Point(252, 485), GamerProgression.ms_gamerProgression.Rewards.BornLeader));

            // The only counted award: it is a RewardItemInt that receives the 5000-bomb threshold
            // in addition to the progression value.
            RegisterReward((int)ERewardStatus.BomberMan, new RewardItemInt("You unlocked the - BOMBER MAN - reward !!!",
                Color.White, new Point(230, 90), "textures/rewards/reward_bomber",
                "BomberMan", "Drop " + mc_nbBombsToBeBomberMan + " bombs", new Point(248, 315), GamerProgression.ms_gamerProgression.Rewards.BomberMan, mc_nbBombsToBeBomberMan));


            // All six slots are filled before base initialization runs.
            base.Initialize(a_screenManager, a_content);
        }


        #endregion // Initialisation


        #region EventManagement

        /**
         * Management of the reward event
         */
        public void VictoryScreen()
        {
            // The rank comes from the player's total star count; only General and Marshal map to
            // an award, and any other rank processes nothing.
            ERank currentRank = RankDisplay.GetRank(GamerProgression.ms_gamerProgression.NbStars);
            if (currentRank == ERank.General)
            {
                ProcessReward((int)ERewardStatus.General);
            }
            else if (currentRank == ERank.Marshal)
            {
                ProcessReward((int)ERewardStatus.Marshal);
            }
        }

        public void LevelSucceeded(int a_level)
        {
            // WarHero counts only when the last level is finished during the Game sequence status,
            // not from other sequence states.
            if (Sequencer.SequenceStatus == ESequenceStatus.Game)
            {
                if (a_level == Sequencer.LastLevelIndex())
                {
                    ProcessReward((int)ERewardStatus.WarHero);
                    
                }
            }
        }

        public void MustacheTrimed()
        {
            ProcessReward((int)ERewardStatus.MustacheTrimer);
        }

        public void NewScoreToEnter()
        {
            // once the game is finished we have a Highscore just added, so we have to know how many highscores we have
            // The query is capped at the threshold, so at most 20 scores come back.
            Highscore[] highscoreList = Highscores2.Storage.Instance.QueryLocalHighscores(null, null, null, null, null, mc_nbScoresToBeLeader);
            // The award fires only when the query returns exactly 19 entries, one below the
            // constant passed as its last argument.
            if (highscoreList.Length == mc_nbScoresToBeLeader - 1)
            {
                ProcessReward((int)ERewardStatus.BornLeader);
            }           
        }

        public void BombDropped()
        {
            // Called for each dropped bomb; the BomberMan item was given its 5000 threshold at
            // registration.
            ProcessReward((int)ERewardStatus.BomberMan);
        }



        #endregion


    }

}
