using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Controls;
using Base;
using BaseDataTypes;
using PlatformBase;


namespace Bomber
{
    /// <summary>
    /// Joke rewards for failures. Slot indices 0 to 4 are fixed by the Initialize registrations,
    /// and the event methods below call ProcessReward with those same indices, so the two must
    /// change together.
    /// </summary>
    public class BomberFlopwardsManager : BaseRewardsManager
    {
        /// <summary>
        /// rewards identity
        /// </summary>
        const int mc_nbBombersToBeJunkyardMaster = 200;
        const int mc_nbTargetsForCasualties = 100;

        ///<summary>
        /// waiting system
        /// </summary>
        const float mc_canDoBetterScore = 100000f;

        public override void Initialize(ScreenManager a_screenManager, Microsoft.Xna.Framework.Content.ContentManager a_content)
        {
            // Sized for exactly the five RegisterReward calls below; adding a reward means growing
            // this array first.
            m_rewardsArray = new BaseRewardItem[5];

            m_msgBackground = a_content.Load<Texture2D>("textures/frontend/flopwardMsgBackground");

            // Counter reward: the current count comes from the saved progression and it unlocks at
            // mc_nbBombersToBeJunkyardMaster crashes.
            RegisterReward(0, new RewardItemInt("You unlocked the -JUNKYARD MASTER- flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_junkyard", "JunkyardMaster",
                                                        "Crash " + mc_nbBombersToBeJunkyardMaster + " bombers", new Point(236, 413),
                                                        GamerProgression.ms_gamerProgression.Flopwards.JunkyardMaster, mc_nbBombersToBeJunkyardMaster));

            RegisterReward(1, new RewardItemInt("You unlocked the - COLLATERAL DAMAGE - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_collateral", "Casualties",
                                                        "Destroy " + mc_nbTargetsForCasualties + " wrong targets", new Point(721, 462),
                                                        GamerProgression.ms_gamerProgression.Flopwards.Casualties, mc_nbTargetsForCasualties));

            RegisterReward(2, new RewardItemBool("You unlocked the - EMPTY TANK - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_emptyTank", "EmptyTank",
                                                        "No more fuel in the bomber", new Point(885, 123),
                                                        GamerProgression.ms_gamerProgression.Flopwards.EmptyTank));

            RegisterReward(3, new RewardItemBool("You unlocked the - SO CLOSE - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_soclose", "SoClose",
                                                        "Game Over on the last level", new Point(512, 135),
                                                        GamerProgression.ms_gamerProgression.Flopwards.SoClose));

            RegisterReward(4, new RewardItemBool("You unlocked the - NOOB - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_noob", "BomberMan",
                                                        "Crash a bomber in the very first level", new Point(250, 155),
                                                         GamerProgression.ms_gamerProgression.Flopwards.Noob));

            // Called last so the base sees the filled m_rewardsArray and the loaded background.
            base.Initialize(a_screenManager, a_content);

        }
        /// <summary>
        /// Every crash counts toward JUNKYARD MASTER (slot 0); a crash while on level 1 also
        /// triggers NOOB (slot 4).
        /// </summary>
        public void BomberCrashed()
        {
            ProcessReward(0);
            if (GamerProgression.ms_gamerProgression.Level == 1)
            {
                ProcessReward(4);
            }
        }
        public void HostageBombed()
        {
            ProcessReward(1);
        }

        public void NoMoreFuel()
        {
            ProcessReward(2);
        }
        public void QuitEndDemoScreenWithoutBuying()
        {
        }
        public void GameIsOver()
        {
            // SO CLOSE (slot 3) only fires when the game ends on the level Sequencer reports as
            // the last one.
            if (GamerProgression.ms_gamerProgression.Level == Sequencer.LastLevelIndex())
            {
                ProcessReward(3);
            }
        }
    }
}
