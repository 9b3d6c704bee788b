/*
 * An obstacle is collidable params plus its own position updater params.
 */
using BaseDataTypes;
using PlatformBaseDataTypes;

namespace BomberDataTypes
{
    public class ObstacleParams : CollidableParams
    {
        public IPositionUpdaterParams MyPositionUpdaterParams;
    }
}
