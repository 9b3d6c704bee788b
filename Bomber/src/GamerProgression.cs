using System.Linq;
using Base;
using BomberDataTypes;

namespace Bomber
{
	/// <summary>
	/// Static holder of the saved progress; ms_gamerProgression stays null until OnEnteringGame
	/// runs, so every other member depends on that call first.
	/// </summary>
	public static class GamerProgression
	{
		public const string mc_dataFolder = "BunkerBusterData";
		public const string mc_dataFile = "BunkerBuster.dat";
		public static BunkerBusterData ms_gamerProgression = null;

		public static void OnEnteringGame()
		{
			Serializer serializer = new Serializer();
			object loadedData = serializer.Deserialize(typeof(BunkerBusterData), mc_dataFolder, mc_dataFile);
			// A null result (nothing saved yet) starts fresh data with default game and option
			// values.
			if(null == loadedData)
			{
				ms_gamerProgression = new BunkerBusterData();
				ResetGameParams();
				InitOptionsParams();
			}
			else
			{
				ms_gamerProgression = (BunkerBusterData)loadedData;
			}
		}

		public static void SetOptionsParams()
		{
			MusicMenuEntry.CurrentVolume = ms_gamerProgression.Options.Volume;
		}

		public static void OnExitingGame()
		{

		}

		public static void Save()
		{
			// Can still save (with default data) even in trial mode

			Serializer serializer = new Serializer();
            serializer.Serialize(ms_gamerProgression, mc_dataFolder, mc_dataFile);
		}

		public static void OnOptionsChanged()
		{
			ms_gamerProgression.Options.Volume = MusicMenuEntry.CurrentVolume;
			Save();
		}

		public static void OnExitingGameSequence()
		{
			//if GameplayScreenCheckpoint then it means that level will be loaded again, so we need to decrement
			//the level number so that the next screen loaded is the Gameplay screen
			if (Sequencer.IsGameplayScreen(ms_gamerProgression.Level))
			{
				// Stepping the level back makes the next sequence entry reload the same gameplay
				// screen.
				ms_gamerProgression.Level--;

				//also if not win, remove a star!
				if (!Sequencer.IsEndMissionScreen())
				{
					ms_gamerProgression.NbStars--;
				}

				//if the player is dead, he gets back to level 0
				if (ms_gamerProgression.NbStars < 1)
				{
					ResetGameParams();
				}
			}

			Save();
		}

		public static EMissionStatus update(EMissionStatus a_missionStatus, Bomber a_bomber)
		{
			if (a_missionStatus == EMissionStatus.Fail)
			{
				// Each failed mission costs a star; GameOver is only reported when the count
				// reaches exactly zero, otherwise the status passes through unchanged.
				ms_gamerProgression.NbStars--;

				if (ms_gamerProgression.NbStars == 0)
				{
					return EMissionStatus.GameOver;
				}
			}
			else if (a_missionStatus == EMissionStatus.Success)
			{
				ms_gamerProgression.NbStars++;
				ms_gamerProgression.Level++;

				// update unlocked level now because unlocked level is set from current level
				UpdateUnlockedRealLevel();

				// set score from mission bonuses (bombs and fuel)
				ms_gamerProgression.Score.CurrentScore += ms_gamerProgression.Score.computeBombBonus(a_bomber.BombPar, a_bomber.BomberParameters.NbBombs - a_bomber.NbBombs);
				ms_gamerProgression.Score.CurrentScore += ms_gamerProgression.Score.computeFuelBonus((int)a_bomber.FuelPar, (int)a_bomber.BomberParameters.Fuel - (int)a_bomber.Fuel);
				// set bombs and fuels
				ms_gamerProgression.NbBombs += (a_bomber.BomberParameters.NbBombs - a_bomber.NbBombs);
				ms_gamerProgression.NbFuel += (a_bomber.BomberParameters.Fuel - a_bomber.Fuel);
			}

			return a_missionStatus;
		}

		public static void ResetGameParams()
		{
			ms_gamerProgression.ResetGameParams();
		}

		public static void ResetUnlockedRealLevel()
		{
			ms_gamerProgression.ResetUnlockedRealLevel();
		}

		public static void InitOptionsParams()
		{
			ms_gamerProgression.InitOptionsParams();
		}

		public static void ResetGameAndGamerParams()
		{
			ms_gamerProgression.ResetGameAndGamerParams();
		}

		public static void UpdateUnlockedRealLevel()
		{
			if (Sequencer.SequenceStatus == ESequenceStatus.Trial)
			{
				return;
			}

			// Only raises UnlockedRealLevel, never lowers it; e.g. a converted level of 3 with 3
			// unlocked sets it to 4.
			if (Sequencer.ConvertLevelToLow(ms_gamerProgression.Level) >= ms_gamerProgression.UnlockedRealLevel)
			{
				ms_gamerProgression.UnlockedRealLevel = Sequencer.ConvertLevelToLow(ms_gamerProgression.Level)+1;
			}
		}
	}
}
