/*
 * Tests the reward items through a small rewards manager and the float animation's play modes and
 * interpolations, always over 10 to 20 in 1000 ms. They also cover the appearing string, the timer
 * clock, the XML serializer's round trip and failure cases in a temporary data folder, and the
 * audio instance's bounds on sound ids. Time is fed in by hand through update calls, so every
 * expected value follows from the milliseconds given.
 */
using System;
using System.IO;
using Base;
using BaseDataTypes;
using BomberDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Bomber.Tests
{
    public class RewardsTests
    {
        /// <summary>
        /// Sizes the inherited array to the rewards given and registers each one at its own
        /// position, so ProcessReward(i) reaches the i-th argument.
        /// </summary>
        class TestRewardsManager : BaseRewardsManager
        {
            public TestRewardsManager(params BaseRewardItem[] a_rewards)
            {
                m_rewardsArray = new BaseRewardItem[a_rewards.Length];
                for (int i = 0; i < a_rewards.Length; i++)
                {
                    RegisterReward(i, a_rewards[i]);
                }
            }
        }

        /// <summary>
        /// Only the flag or counter matters in these tests; the text, colour, texture and positions
        /// are the same for every reward and play no part in the checks.
        /// </summary>
        static RewardItemBool Bool(BoolClass a_flag)
        {
            return new RewardItemBool("msg", Color.White, Point.Zero, "tex", "name", "desc", Point.Zero, a_flag);
        }

        static RewardItemInt Int(IntClass a_count, int a_threshold)
        {
            return new RewardItemInt("msg", Color.White, Point.Zero, "tex", "name", "desc", Point.Zero, a_count, a_threshold);
        }

        /// <summary>
        /// One processing sets the shared flag and unlocks the reward; after that, Process returns
        /// false.
        /// </summary>
        [Fact]
        public void BoolRewardUnlocksOnce()
        {
            BoolClass flag = new BoolClass();
            RewardItemBool reward = Bool(flag);
            new TestRewardsManager(reward).ProcessReward(0);
            Assert.True(flag.MyBool);
            Assert.True(reward.Unlocked);
            Assert.False(reward.Process());
        }

        /// <summary>
        /// With threshold 3, two processings leave the count at 2 and the reward locked. The third
        /// makes 3 &gt;= 3 and unlocks it. Once unlocked, Process returns false and counts no
        /// further.
        /// </summary>
        [Fact]
        public void IntRewardCountsAndUnlocksAtItsThreshold()
        {
            IntClass count = new IntClass();
            RewardItemInt reward = Int(count, 3);
            TestRewardsManager manager = new TestRewardsManager(reward);
            manager.ProcessReward(0);
            manager.ProcessReward(0);
            Assert.Equal(2, count.MyInt);
            Assert.False(reward.Unlocked);
            manager.ProcessReward(0);
            Assert.True(reward.Unlocked);
            Assert.False(reward.Process());
        }

        /// <summary>
        /// A count loaded at 199 against threshold 200 needs one more occurrence: Process raises it
        /// to 200 and returns true for that unlocking step.
        /// </summary>
        [Fact]
        public void IntRewardResumesFromTheSavedCount()
        {
            IntClass count = new IntClass { MyInt = 199 };
            RewardItemInt reward = Int(count, 200);
            Assert.True(reward.Process());
            Assert.Equal(200, count.MyInt);
        }

        /// <summary>
        /// Six reward flags against five flop flags: index 5 exists only in the first manager, so
        /// each manager must index its own array. Processing 4 in the second manager must leave the
        /// first manager's flag 4 unset.
        /// </summary>
        [Fact]
        public void EachManagerKeepsItsOwnArray()
        {
            BoolClass[] rewardFlags = { new BoolClass(), new BoolClass(), new BoolClass(), new BoolClass(), new BoolClass(), new BoolClass() };
            BoolClass[] flopFlags = { new BoolClass(), new BoolClass(), new BoolClass(), new BoolClass(), new BoolClass() };
            TestRewardsManager rewards = new TestRewardsManager(Array.ConvertAll(rewardFlags, Bool));
            TestRewardsManager flopwards = new TestRewardsManager(Array.ConvertAll(flopFlags, Bool));

            rewards.ProcessReward(5);
            flopwards.ProcessReward(4);

            Assert.True(rewardFlags[5].MyBool);
            Assert.True(flopFlags[4].MyBool);
            Assert.False(rewardFlags[4].MyBool);
        }
    }

    public class AnimationTests
    {
        /// <summary>
        /// Every animation here runs from 10 to 20 over 1000 ms, so linear progress p gives 10 +
        /// 10p.
        /// </summary>
        static AnimationFloat Start(Animation.PlayMode a_mode, Animation.Interpolation a_interpolation)
        {
            AnimationFloat anim = new AnimationFloat(10f, 20f, 1000);
            anim.PlayingMode = a_mode;
            anim.InterpolationType = a_interpolation;
            anim.Play();
            return anim;
        }

        /// <summary>
        /// At 400 ms, linear gives 14. Another 700 ms passes the 1000 ms end, and the test expects
        /// the value held at 20 with status End rather than an overshoot. Play afterwards restarts
        /// at 10.
        /// </summary>
        [Fact]
        public void PlayOnceStopsAtTheEndValueWithStatusEnd()
        {
            AnimationFloat anim = new AnimationFloat(10f, 20f, 1000);
            Assert.Equal(Animation.State.Stopped, anim.Status);
            anim.PlayingMode = Animation.PlayMode.PlayOnce;
            anim.Play();
            anim.update(400);
            Assert.Equal(14f, anim.GetCurrentValue(), 3);
            Assert.Equal(Animation.State.Playing, anim.Status);
            anim.update(700);
            Assert.Equal(Animation.State.End, anim.Status);
            Assert.Equal(20f, anim.GetCurrentValue(), 3);

            anim.Play();
            Assert.Equal(Animation.State.Playing, anim.Status);
            Assert.Equal(10f, anim.GetCurrentValue(), 3);
        }

        /// <summary>
        /// Loop at 1250 ms is 250 ms into its second cycle, giving 12.5. PingPong at 1250 ms is 250
        /// ms into the way back, 20 - 2.5 = 17.5, and at 2250 ms it is 250 ms into the next forward
        /// run, 12.5. The step loop adds 250 ms while below a_ms, so a_ms must be a multiple of 250
        /// to be reached exactly.
        /// </summary>
        [Theory]
        [InlineData(Animation.PlayMode.Loop, 1250, 12.5f)]
        [InlineData(Animation.PlayMode.PingPong, 1250, 17.5f)]
        [InlineData(Animation.PlayMode.PingPong, 2250, 12.5f)]
        public void RepeatingModesNeverEnd(Animation.PlayMode a_mode, int a_ms, float a_expected)
        {
            AnimationFloat anim = Start(a_mode, Animation.Interpolation.Linear);
            for (int ms = 0; ms < a_ms; ms += 250)
            {
                anim.update(250);
            }
            Assert.Equal(a_expected, anim.GetCurrentValue(), 3);
            Assert.Equal(Animation.State.Playing, anim.Status);
        }

        /// <summary>
        /// Ping goes out and back within the duration: 15 at 250 ms, 20 at 500 ms and 10 again at
        /// 1000 ms. Sinus is halfway at 500 ms and ends at 20, as does EaseOut.
        /// </summary>
        [Theory]
        [InlineData(Animation.Interpolation.Ping, 250, 15f)]
        [InlineData(Animation.Interpolation.Ping, 500, 20f)]
        [InlineData(Animation.Interpolation.Ping, 1000, 10f)]
        [InlineData(Animation.Interpolation.Sinus, 500, 15f)]
        [InlineData(Animation.Interpolation.Sinus, 1000, 20f)]
        [InlineData(Animation.Interpolation.EaseOut, 1000, 20f)]
        public void InterpolationsMeetTheirEnds(Animation.Interpolation a_interpolation, int a_ms, float a_expected)
        {
            AnimationFloat anim = Start(Animation.PlayMode.PlayOnce, a_interpolation);
            anim.update(a_ms);
            Assert.Equal(a_expected, anim.GetCurrentValue(), 3);
        }

        /// <summary>
        /// At a quarter of the time linear would give 12.5; the sine curve must be below it and
        /// ease-out above it.
        /// </summary>
        [Fact]
        public void SinusStartsSlowAndEaseOutStartsFast()
        {
            AnimationFloat sinus = Start(Animation.PlayMode.PlayOnce, Animation.Interpolation.Sinus);
            AnimationFloat easeOut = Start(Animation.PlayMode.PlayOnce, Animation.Interpolation.EaseOut);
            sinus.update(250);
            easeOut.update(250);
            Assert.True(sinus.GetCurrentValue() < 12.5f);
            Assert.True(easeOut.GetCurrentValue() > 12.5f);
        }

        /// <summary>
        /// At 0.1 s per character, 0.15 s shows one character. A one-second step reveals the rest,
        /// and IsDone turns true once all three are shown.
        /// </summary>
        [Fact]
        public void AppearingStringRevealsOneCharacterPerStep()
        {
            AppearingString text = new AppearingString("abc", 0.1f);
            Assert.Equal("", text.ResultString);
            text.update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.15)));
            Assert.Equal("a", text.ResultString);
            Assert.False(text.IsDone);
            text.update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)));
            Assert.Equal("abc", text.ResultString);
            Assert.True(text.IsDone);
        }

        /// <summary>
        /// The end is inclusive: 1999 of 2000 ms is not over, and one more ms reaches 2000 &gt;=
        /// 2000.
        /// </summary>
        [Fact]
        public void TimerClockEndsWhenItsTimeHasPassed()
        {
            TimerClock clock = new TimerClock(2000);
            clock.UpdateClock(1999);
            Assert.False(clock.CheckEnded());
            clock.UpdateClock(1);
            Assert.True(clock.CheckEnded());
        }
    }

    /// <summary>
    /// xUnit does not run tests of one collection in parallel, and this test changes process-wide
    /// environment and ExceptionHandler settings.
    /// </summary>
    [Collection("Storage")]
    public class SerializerTests
    {
        [Fact]
        public void SavedDataRoundTripsAndMissingOrBrokenFilesGiveNull()
        {
            // A fresh folder for each run, named through BOMBER_DATA_DIR, so the first Deserialize
            // finds no file and returns null.
            string dataDir = Path.Combine(Path.GetTempPath(), "bomber-serializer-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", dataDir);
            Serializer serializer = new Serializer();
            Assert.Null(serializer.Deserialize(typeof(BunkerBusterData), "BunkerBusterData", "BunkerBuster.dat"));

            BunkerBusterData data = new BunkerBusterData();
            data.Level = 7;
            data.Rewards.BomberMan.MyInt = 42;
            data.Flopwards.Noob.MyBool = true;
            data.Options.Volume = VolumeStates.OFF;
            serializer.Serialize(data, "BunkerBusterData", "BunkerBuster.dat");
            BunkerBusterData loaded = (BunkerBusterData)serializer.Deserialize(typeof(BunkerBusterData), "BunkerBusterData", "BunkerBuster.dat");
            Assert.Equal(7, loaded.Level);
            Assert.Equal(42, loaded.Rewards.BomberMan.MyInt);
            Assert.True(loaded.Flopwards.Noob.MyBool);
            Assert.Equal(VolumeStates.OFF, loaded.Options.Volume);

            // Text that is not XML makes deserializing throw. Serializer records the exception and
            // returns null, and the count of recorded infos, switched on only for this step,
            // checks that one was recorded.
            File.WriteAllText(Path.Combine(dataDir, "BunkerBusterData", "BunkerBuster.dat"), "not xml");
            ExceptionHandler.StoreExceptionInfos = true;
            int recorded = ExceptionHandler.ExceptionInfos.Count;
            Assert.Null(serializer.Deserialize(typeof(BunkerBusterData), "BunkerBusterData", "BunkerBuster.dat"));
            Assert.Equal(recorded + 1, ExceptionHandler.ExceptionInfos.Count);
            // Restores the recording switch and the environment variable and deletes the folder,
            // so later tests start from the same state.
            ExceptionHandler.StoreExceptionInfos = false;
            Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", null);
            Directory.Delete(dataDir, true);
        }
    }

    public class AudioTests
    {
        [Fact]
        public void SoundIdOutsideTheListIsAnError()
        {
            // Needs OpenAL; without a sound card run with ALSOFT_DRIVERS=null.
            ContentManager content = new ContentManager(new GameServiceContainer(), "Content");

            // One sound name gives id 0 only, so id 1 falls outside the list. With a null sound
            // list the test expects even the menu sound id to throw.
            AudioInst audio = new AudioInst();
            audio.Initialize(content, null, new[] { "audio/waves/sounds/menu/click" });
            audio.PlaySoundEffect(0);
            Assert.ThrowsAny<IndexOutOfRangeException>(() => audio.PlaySoundEffect(1));

            AudioInst musicOnly = new AudioInst();
            musicOnly.Initialize(content, null, null);
            Assert.ThrowsAny<IndexOutOfRangeException>(() => musicOnly.PlaySoundEffect(BaseAudio.eSoundID.SFX_SilderMenu));
        }
    }
}
