using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Base
{
    /// <summary>
    /// A menu that can send the player to the marketplace to buy the game.
    /// </summary>
    public abstract class BuyGameMenuScreen : MenuScreen
    {
        public BuyGameMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
        }

        /// <summary>
        /// Opens the marketplace; the game learns of a purchase through IsTrialMode.
        /// </summary>
        protected void BuyGame(PlayerIndex a_playerIndex)
        {
            Guide.ShowMarketplace(a_playerIndex);
        }
    }
}
