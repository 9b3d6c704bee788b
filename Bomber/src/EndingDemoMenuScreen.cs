/*
 * End-of-demo purchase menu with a buy entry and a back entry. Buying requires a signed-in profile
 * that is allowed to purchase; otherwise a message box is shown. Every route out resets the game
 * parameters and loads the main menu with its background through the loading screen: the back
 * entry, cancel, a purchase, or the game leaving trial mode. Update polls trial mode each frame,
 * and a flag makes that exit save and switch screens only once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Base;
using PlatformBase;

namespace Bomber
{
	class EndingDemoMenuScreen : BuyGameMenuScreen
	{
		public EndingDemoMenuScreen(EndingDemoScreen a_endingScreen, IMenuEntriesLayouter a_layouter)
			: base(a_layouter)
		{

		}

		public override void LoadContent()
		{
			base.LoadContent();

			// Create entries for yes or not to buy the game.
			MenuEntryIcon buyTheGameMenyEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Buy"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
			MenuEntryIcon doNotBuyTheGameMenyEntry = new MenuEntryIcon(Content.Load<Texture2D>("textures/frontend/menuIcon_Back"), Content.Load<Texture2D>("textures/frontend/menuIconHalo"));

			buyTheGameMenyEntry.Selected += BuyTheGameMenuEntrySelected;
			doNotBuyTheGameMenyEntry.Selected += DoNotBuyTheGameMenuEntrySelected;

			// Adding order sets the entry order, so the buy entry comes first.
			MenuEntries.Add(buyTheGameMenyEntry);
			MenuEntries.Add(doNotBuyTheGameMenyEntry);
		}

		void BuyTheGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			// get the signed in gamer
			SignedInGamer signedInGamer = null;
			// If no signed-in gamer matches the selecting pad, signedInGamer stays null and the
			// warning path is taken.
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				if (gamer.PlayerIndex == e.PlayerIndex)
				{
					signedInGamer = gamer;
				}
			}

			// check gamer is signed in
			if (signedInGamer == null || signedInGamer.Privileges.AllowPurchaseContent == false)
			{
				// warn the player that is without profile signed in
				MessageBoxScreen messageBox = new MessageBoxScreen("You must be signed-in\n with a valid profile\n to buy the game\n\nA button = ok", "baseFONT", false);
				ScreenManager.AddScreen(messageBox, e.PlayerIndex);
			}
			else
			{
				// buy the game
				BuyGame(e.PlayerIndex);
				// The main menu is loaded straight after BuyGame is called, without waiting on the
				// purchase outcome.
				BackToMainMenu();
			}
		}

		void DoNotBuyTheGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			BackToMainMenu();
		}

		protected override void OnCancel(PlayerIndex playerIndex)
		{
			BackToMainMenu();
		}

		protected void BackToMainMenu()
		{
			// Progression is reset before the menu loads, so the next run starts from fresh game
			// parameters.
			GamerProgression.ResetGameParams();
			IMenuEntriesLayouter layouterMenu = new GridMenuLayouter(3, 170, 170, BomberLayoutPosition.MainMenuPos);
			LoadingScreen.Load(ScreenManager, false, null, "", "armyFONT", new GameScreen[] { new BomberBackgroundScreen(), new MainMenuScreen(layouterMenu) });
		}
		
		// Draw
		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
		}

		// update
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			if (m_backToMainMenuAlreadyAsked)
			{
				return;
			}

			// Once trial mode ends, the flag is set first so later frames return early and do not
			// reload the menu.
			if (GameStateManagementGame.IsTrialMode() == false)
			{
				m_backToMainMenuAlreadyAsked = true;

				//force the score to be saved after the transition to full game
				GameStateManagementGame.OnExitingTrialMode(ScreenManager.Game);

				BackToMainMenu();
			}
		}

		private bool m_backToMainMenuAlreadyAsked = false;
	}
}
