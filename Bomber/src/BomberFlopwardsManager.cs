/*
 * Keeps the joke failure rewards. Initialize builds one reward per EFlopwardsStatus slot from the
 * gamer's saved progress and loads the message background, then hands off to the base manager.
 * Gameplay code calls the event methods (crash, bombed hostage, empty tank, game over), and each
 * passes the matching slot to ProcessReward. Counter rewards are given a target count, while flag
 * rewards take none. Initialize has to run before any event method, since the rewards array is
 * only created there.
 */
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
    /// Joke rewards for failures, one slot per EFlopwardsStatus value: Initialize registers them
    /// and the event methods below call ProcessReward with the same values.
    /// </summary>
    public class BomberFlopwardsManager : BaseRewardsManager
    {
        /// <summary>
        /// rewards identity
        /// </summary>
        const int mc_nbBombersToBeJunkyardMaster = 200;
        /// <summary>
        /// Like the count above, this number is used both in the reward's description text and as
        /// its target, so changing it keeps the two in step.
        /// </summary>
        const int mc_nbTargetsForCasualties = 100;

        ///<summary>
        /// waiting system
        /// </summary>
        const float mc_canDoBetterScore = 100000f;

        public override void Initialize(ScreenManager a_screenManager, Microsoft.Xna.Framework.Content.ContentManager a_content)
        {
            // Sized by the enum's Count member so each status value is a valid index; a status
            // added before Count gets a slot but stays empty until it is registered here.
            m_rewardsArray = new BaseRewardItem[(int)EFlopwardsStatus.Count];

            m_msgBackground = a_content.Load<Texture2D>("textures/frontend/flopwardMsgBackground");

            // Counter reward: it takes the current crash count from the saved progression and the
            // 200-crash target. The first Point is the same for every reward here; the second is
            // each reward's own position.
            RegisterReward((int)EFlopwardsStatus.JunkyardMaster, new RewardItemInt("You unlocked the -JUNKYARD MASTER- flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_junkyard", "JunkyardMaster",
                                                        "Crash " + mc_nbBombersToBeJunkyardMaster + " bombers", new Point(236, 413),
                                                        GamerProgression.ms_gamerProgression.Flopwards.JunkyardMaster, mc_nbBombersToBeJunkyardMaster));

            RegisterReward((int)EFlopwardsStatus.Casualties, new RewardItemInt("You unlocked the - COLLATERAL DAMAGE - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_collateral", "Casualties",
                                                        "Destroy " + mc_nbTargetsForCasualties + " wrong targets", new Point(721, 462),
                                                        GamerProgression.ms_gamerProgression.Flopwards.Casualties, mc_nbTargetsForCasualties));

            // Flag rewards take no target and are built from the saved flag alone.
            RegisterReward((int)EFlopwardsStatus.EmptyTank, new RewardItemBool("You unlocked the - EMPTY TANK - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_emptyTank", "EmptyTank",
                                                        "No more fuel in the bomber", new Point(885, 123),
                                                        GamerProgression.ms_gamerProgression.Flopwards.EmptyTank));

            RegisterReward((int)EFlopwardsStatus.SoClose, new RewardItemBool("You unlocked the - SO CLOSE - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_soclose", "SoClose",
                                                        "Game Over on the last level", new Point(512, 135),
                                                        GamerProgression.ms_gamerProgression.Flopwards.SoClose));

            // The id string of this reward is "BomberMan", not the enum name used as the id by the
            // other rewards.
            RegisterReward((int)EFlopwardsStatus.Noob, new RewardItemBool("You unlocked the - NOOB - flopward!!",
                                                        Color.White, new Point(230, 90),
                                                        "textures/rewards/flopward_noob", "BomberMan",
                                                        "Crash a bomber in the very first level", new Point(250, 155),
                                                         GamerProgression.ms_gamerProgression.Flopwards.Noob));

            // Called last so the base sees the filled m_rewardsArray and the loaded background.
            base.Initialize(a_screenManager, a_content);

        }
        /// <summary>
        /// Every crash counts toward JUNKYARD MASTER; a crash while on level 1 also triggers NOOB.
        /// </summary>
        public void BomberCrashed()
        {
            ProcessReward((int)EFlopwardsStatus.JunkyardMaster);
            if (GamerProgression.ms_gamerProgression.Level == 1)
            {
                ProcessReward((int)EFlopwardsStatus.Noob);
            }
        }
        /// <summary>
        /// Each bombed hostage counts toward the COLLATERAL DAMAGE target of 100 wrong targets.
        /// </summary>
        public void HostageBombed()
        {
            ProcessReward((int)EFlopwardsStatus.Casualties);
        }

        /// <summary>
        /// Called when the bomber runs out of fuel; it feeds the EMPTY TANK flag reward.
        /// </summary>
        public void NoMoreFuel()
        {
            ProcessReward((int)EFlopwardsStatus.EmptyTank);
        }
        public void QuitEndDemoScreenWithoutBuying()
        {
        }
        public void GameIsOver()
        {
            // SO CLOSE only fires when the game ends on the level Sequencer reports as
            // the last one.
            if (GamerProgression.ms_gamerProgression.Level == Sequencer.LastLevelIndex())
            {
                ProcessReward((int)EFlopwardsStatus.SoClose);
            }
        }
    }
}
