/*
 * Lists a level's targets, hostages and obstacles as separate param arrays.
 */
using BaseDataTypes;

namespace BomberDataTypes
{
    public class LevelParams
    {
        public CollidableParams[] TargetParamsList;
        public CollidableParams[] HostageParamsList;
        public ObstacleParams[] ObstacleParamsList;
    }
}
