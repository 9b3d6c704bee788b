/*
 * Describes a landscape as one background and an array of movable parts.
 */
using BaseDataTypes;

namespace BomberDataTypes
{
    public class LandscapeParams
    {
        public DrawableParams Background;
        public MovableParams [] PartParamsList;
    }
}
