using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Base;
using PlatformBase;


namespace Bomber
{
	/// <summary>
	/// Popup that shows the controller layout while the wrong button is held, and closes itself
	/// once it is released.
	/// </summary>
	class WrongButtonPressedScreen : GameScreen
	{
		public WrongButtonPressedScreen(ContentManager a_content, Texture2D a_xBoxControlsTex,
										Vector2 a_xBoxControlsPos)
		{
			m_content = a_content;
			m_xBoxControlsTex = a_xBoxControlsTex;
			m_xBoxControlsPos = a_xBoxControlsPos;
			m_exit = false;
			// Being a popup keeps the screen beneath it drawn instead of hidden.
			IsPopup = true; // wrong button pressed screen is a popup! :-)
		}

		public override void LoadContent()
		{
			base.LoadContent();

			// we don't want this texture to be loaded at the same time than the back-end frontend textures
			// as this loading is done when loading the frontend items, and they are erased when entering in the game.
			// So we load it now to avoid a weird crash due to a double-deletion of this texture as the back-end textures
			// loading is also done when the game has started.
			m_xBoxControlsTex = m_content.Load<Texture2D>("textures/frontend/controls_xbox");
			// Centres the texture on the virtual screen; the position passed to the constructor is
			// always replaced here.
			m_xBoxControlsPos = new Vector2(
				Constants.ms_virtualResolutionWidth / 2 - m_xBoxControlsTex.Width/2,
				Constants.ms_virtualResolutionHeight / 2 - m_xBoxControlsTex.Height/2);
		}

		public override void HandleInput(InputState input)
		{
			if (input == null)
			{
				throw new ArgumentNullException("input");
			}

			// Look up inputs for the active player profile
			int playerIndex = (int)ControllingPlayer.Value;
			GamePadState currentState = input.CurrentGamePadStates[playerIndex];
			// Input only sets a flag; the screen is removed in Update so it never exits during
			// input handling.
			if (!GameplayScreen.WrongButtonIsPressed(currentState))
			{
				m_exit = true;
			}
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			SmartSpriteBatch smartSpriteBatch = ScreenManager.SpriteBatch;
			smartSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			smartSpriteBatch.Draw(m_xBoxControlsTex,
											m_xBoxControlsPos,
											Color.White);
			smartSpriteBatch.End();
		}

		public override void Update(GameTime gameTime,
								   bool otherScreenHasFocus,
								   bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			if (m_exit)
			{
				ExitScreen();
			}
		}

		ContentManager m_content;
		Texture2D m_xBoxControlsTex;
		Vector2 m_xBoxControlsPos;
		bool m_exit;

	}
}
