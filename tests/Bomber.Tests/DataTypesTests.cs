/*
 * Checks the score arithmetic of PointsScore and the two reset levels of BunkerBusterData. The
 * bonus theories map a par and a used count to the expected bonus. The reset facts start from one
 * played state built by Played() and check which fields each reset clears and which it keeps.
 */
using BaseDataTypes;
using BomberDataTypes;
using Xunit;

namespace Bomber.Tests
{
    public class DataTypesTests
    {
        /// <summary>
        /// Two bombs over par and two under par give bonuses 10000 apart, and par 0 with 100 bombs
        /// shows the floor of 1.
        /// </summary>
        [Theory]
        [InlineData(3, 5, 45000)]
        [InlineData(3, 1, 55000)]
        [InlineData(0, 100, 1)]
        public void BombBonusLosesPointsPerBombOverParFlooredAtOne(int a_par, int a_dropped, int a_bonus)
        {
            Assert.Equal(a_bonus, new PointsScore().computeBombBonus(a_par, a_dropped));
        }

        /// <summary>
        /// 500 units over par gives 5000, and 4800 over par is floored at 1.
        /// </summary>
        [Theory]
        [InlineData(200, 700, 5000)]
        [InlineData(200, 5000, 1)]
        public void FuelBonusLosesPointsPerUnitOverParFlooredAtOne(int a_par, int a_used, int a_bonus)
        {
            Assert.Equal(a_bonus, new PointsScore().computeFuelBonus(a_par, a_used));
        }

        [Fact]
        public void MultiplierCompoundsOnTheStoredScore()
        {
            PointsScore score = new PointsScore(100);
            // This call stores 200, so the next one returns 200 × 3 = 600; a multiplier of 0 then
            // gives 0.
            score.computeScoreFromMultiplier(2);
            Assert.Equal(600, score.computeScoreFromMultiplier(3));
            Assert.Equal(0, score.computeScoreFromMultiplier(0));
        }

        private static BunkerBusterData Played()
        {
            // Each field the reset tests read is set away from its default, so a cleared field and
            // a kept one can be told apart.
            BunkerBusterData data = new BunkerBusterData { Level = 9, NbStars = 1, NbBombs = 5, NbFuel = 3, UnlockedRealLevel = 6, MarketStatus = EMarketStatus.FREE_RUN };
            data.Score.CurrentScore = 777;
            data.Rewards.BornLeader.MyBool = true;
            data.Rewards.BomberMan.MyInt = 12;
            data.Flopwards.Casualties.MyInt = 3;
            data.Flopwards.Noob.MyBool = true;
            data.Options.Volume = VolumeStates.OFF;
            return data;
        }

        [Fact]
        public void ResetGameParamsClearsTheRunOnlyAndKeepsTheScoreObject()
        {
            BunkerBusterData data = Played();
            // Holding this reference shows the score is zeroed in place rather than replaced by a
            // new object.
            PointsScore held = data.Score;
            data.ResetGameParams();
            Assert.Same(held, data.Score);
            Assert.Equal((0, BunkerBusterData.ms_startNbStars, 0, 0, 0f), (held.CurrentScore, data.NbStars, data.Level, data.NbBombs, data.NbFuel));
            Assert.Equal((6, true, 12, VolumeStates.OFF), (data.UnlockedRealLevel, data.Rewards.BornLeader.MyBool, data.Rewards.BomberMan.MyInt, data.Options.Volume));
        }

        [Fact]
        public void ResetGameAndGamerParamsClearsRewardsAndOptionsButKeepsUnlocksAndMarket()
        {
            BunkerBusterData data = Played();
            // The assertion reads through this old reference, so it passes only if the reward
            // object itself is cleared.
            BoolClass bornLeader = data.Rewards.BornLeader;
            data.ResetGameAndGamerParams();
            Assert.False(bornLeader.MyBool);
            Assert.Equal((0, 0, false, VolumeStates.ON, 0), (data.Rewards.BomberMan.MyInt, data.Flopwards.Casualties.MyInt, data.Flopwards.Noob.MyBool, data.Options.Volume, data.Score.CurrentScore));
            Assert.Equal((6, EMarketStatus.FREE_RUN), (data.UnlockedRealLevel, data.MarketStatus));
        }
    }
}
