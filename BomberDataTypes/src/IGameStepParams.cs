/*
 * A plain class, not an interface, that game-step params derive from.
 */
namespace BomberDataTypes
{
    public class IGameStepParams
    {
        public IGameStepParams()
        {

        }
    }
}
