/*
 * Keeps a player's game state: score, stars, level, bombs, fuel, reward and "flopward" flags,
 * unlock progress, market status and volume option. PointsScore holds the running score and
 * computes bonuses. Each bonus starts from a fixed base, loses a fixed amount per unit over the
 * par value, and is never below 1. BunkerBusterData groups this state and offers reset methods
 * with different reach. UnlockedRealLevel is reset only by its own method.
 */
using BaseDataTypes;

namespace BomberDataTypes
{
    public class PointsScore
    {
        public PointsScore()
        {
            m_currentScore = 0;
        }
        public PointsScore(int a_startingScore)
        {
            m_currentScore = a_startingScore;
        }

        public int CurrentScore
        {
            get { return m_currentScore; }
            set { m_currentScore = value; }
        }
        /// <summary>
        /// The bonus falls by 2500 per bomb dropped above par and rises by the same amount per bomb
        /// under par. For example, par 3 and 5 dropped gives 50000 - 2*2500 = 45000. Twenty or more
        /// bombs over par would reach 0 or less, so the result is clamped to 1.
        /// </summary>
        public int computeBombBonus(int a_PAR, int a_bombDropped)
        {
            int ret = m_bombBonusBasePts - (a_bombDropped - a_PAR) * m_bombBonusMalusFactor;
            if (ret < 1)
                ret = 1;
            return ret;
        }
        /// <summary>
        /// The bonus falls by 10 per fuel unit over par. For example, par 100 and 150 used gives
        /// 10000 - 500 = 9500. Once usage is 1000 or more over par, the result clamps to 1.
        /// </summary>
        public int computeFuelBonus(int a_PAR, int a_fuelUsed)
        {
            int ret = m_fuelBonusBasePts - (a_fuelUsed - a_PAR) * m_fuelBonusMalusFactor;
            if (ret < 1)
                ret = 1;
            return ret;
        }
        /// <summary>
        /// Changes the stored score itself, not just the returned value. A multiplier of 0 sets the
        /// score to 0, and calling this twice applies the multiplier twice.
        /// </summary>
        public int computeScoreFromMultiplier(int a_multiplierBonus)
        {
            m_currentScore *= a_multiplierBonus;
            return m_currentScore;
        }

        private int m_currentScore;
        private int m_bombBonusBasePts = 50000;
        private int m_bombBonusMalusFactor = 2500;
        private int m_fuelBonusBasePts = 10000;
        private int m_fuelBonusMalusFactor = 10;
    }

    public class BBRewards
    {
        public BoolClass WarHero = new BoolClass();
        public BoolClass General = new BoolClass();
        public BoolClass Marshal = new BoolClass();
        public BoolClass MustacheTrimer = new BoolClass();
        public BoolClass BornLeader = new BoolClass();
        public IntClass BomberMan = new IntClass();
    }

    public class BBFlopwards
    {
        public IntClass JunkyardMaster = new IntClass();
        public IntClass Casualties = new IntClass();
        public BoolClass CanDoBetter = new BoolClass();
        public BoolClass EmptyTank = new BoolClass();
        public BoolClass SoClose = new BoolClass();
        public BoolClass Noob = new BoolClass();
    }

    public class BBOptions
    {
        public VolumeStates Volume;
    }

    public class BunkerBusterData
    {
        public static int ms_startNbStars = 4;

        /// <summary>
        /// This is read from the static field when the object is built and on each ResetGameParams
        /// call. Changing ms_startNbStars affects only later resets and new instances.
        /// </summary>
        public int NbStars = ms_startNbStars;

        public int Level = 0;
        public PointsScore Score = new PointsScore(0);
        public int NbBombs = 0;
        public float NbFuel = 0;
        public BBRewards Rewards = new BBRewards();
        public BBFlopwards Flopwards = new BBFlopwards();

        public int UnlockedRealLevel = 1;
        public EMarketStatus MarketStatus;
        public BBOptions Options = new BBOptions();



        /// <summary>
        /// Resets only the per-run values. Rewards, flopwards, options, MarketStatus and
        /// UnlockedRealLevel are kept.
        /// </summary>
        public void ResetGameParams()
        {
            NbStars = ms_startNbStars;
            Level = 0;
            Score.CurrentScore = 0;
            NbBombs = 0;
            NbFuel = 0;
        }

        public void ResetUnlockedRealLevel()
        {
            UnlockedRealLevel = 1;
        }

        public void InitOptionsParams()
        {
            Options.Volume = VolumeStates.ON;
        }

        /// <summary>
        /// This is a full profile reset, but it still keeps UnlockedRealLevel and MarketStatus.
        /// Every reward and flopward goes back to false or 0.
        /// </summary>
        public void ResetGameAndGamerParams()
        {
            ResetGameParams();
            InitOptionsParams();

            Rewards.WarHero.MyBool = false;
            Rewards.General.MyBool = false;
            Rewards.Marshal.MyBool = false;
            Rewards.MustacheTrimer.MyBool = false;
            Rewards.BornLeader.MyBool = false;
            Rewards.BomberMan.MyInt = 0;

            Flopwards.JunkyardMaster.MyInt = 0;
            Flopwards.Casualties.MyInt = 0;
            Flopwards.CanDoBetter.MyBool = false;
            Flopwards.EmptyTank.MyBool = false;
            Flopwards.SoClose.MyBool = false;
            Flopwards.Noob.MyBool = false;
        }
    }
}
