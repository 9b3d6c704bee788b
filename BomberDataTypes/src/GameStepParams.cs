/*
 * Defines the parameter sets for each game step, all derived from IGameStepParams. A gameplay step
 * combines bomber, landscape and level data. A tutorial step holds a character and its texts. The
 * victory and trial-victory steps carry no data, so only their type tells them apart.
 */
using BaseDataTypes;

namespace BomberDataTypes
{
    public class GameplayParams : IGameStepParams
    {
        public BomberParams MyBomberParams;
        public LandscapeParams MyLandscapeParams;
        public LevelParams MyLevelParams;
    }

    public class FatMustacheParams : CollidableParams
    {
        public FatMustacheParams()
        {

        }
    }

    public enum TutoCharacter
    {
        Girl,
        Soldier,
        ennemy_mustache,
        ennemy_von,
        ennemy_mekanus,
        aircraft_speedy,
        aircraft_medium,
        aircraft_helico,
        aircraft_jetpack
    }

    public class TutorialParams : IGameStepParams
    {
        public TutoCharacter Character;
        public string Title;
        public string Mission;
        public string Sentence;
    }
    public class VictoryParams : IGameStepParams
    {
    }
    public class TrialVictoryParams : IGameStepParams
    {
    }
}
