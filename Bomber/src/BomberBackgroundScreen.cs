/*
 * Animated menu backdrop: four bombs fall on slanted lines from randomly chosen x offsets, a large
 * star layer rotates slowly, and the background image pulses in scale, with the assembly version
 * drawn in a corner. The constructor creates and starts every animation. Update advances them by
 * the elapsed milliseconds and restarts each finished bomb at a new random x. Draw renders bombs,
 * star, background and version text inside one Begin/End pair, all tinted by the screen's
 * transition alpha.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;
using Base;
using PlatformBase;

namespace Bomber
{
	class BomberBackgroundScreen : BaseBackgroundScreen
	{
		Texture2D layer_starTexture;
		Texture2D menuBombTexture;

		AnimationFloat starRotationAnim;
		AnimationFloat backgroundZoomAnim;

		// bombs
		AnimationFloat menuBombAnim;
		AnimationFloat menuBombAnim2;
		AnimationFloat menuBombAnim3;
		AnimationFloat menuBombAnim4;
		List<AnimationFloat> bombAnimList = new List<AnimationFloat>();

		// background center
		Vector2 backgroundCenter = new Vector2(Constants.ms_virtualResolutionWidth / 2, Constants.ms_virtualResolutionHeight / 2);
		// star
		Vector2 starPosition = new Vector2(270f, 370f);
		Vector2 starOrigin = new Vector2(256f, 256f);

		// bomb positions
		float[] bombXpositions = new float[4];

		public BomberBackgroundScreen()
			: base()
		{
			// 6.28 is about 2π radians, so the star turns once every 40 seconds and loops forever.
			starRotationAnim = new AnimationFloat(0.0f,
				6.28f,
				40000);
			starRotationAnim.PlayingMode = Animation.PlayMode.Loop;
			starRotationAnim.InterpolationType = Animation.Interpolation.Linear;
			starRotationAnim.Play();

			// Ping-pongs the scale between 1.0 and 1.1 with sinus easing, one way every 15
			// seconds.
			backgroundZoomAnim = new AnimationFloat(
				1.0f, // scale min
				1.1f, // scale max
				15000 // time
				);
			backgroundZoomAnim.PlayingMode = Animation.PlayMode.PingPong;
			backgroundZoomAnim.InterpolationType = Animation.Interpolation.Sinus;
			backgroundZoomAnim.Play();

			// Each value is used as a bomb's y position, starting above the screen at -200 or
			// -400; the four different durations keep the bombs out of step.
			menuBombAnim = new AnimationFloat(
				-200.0f, // position min
				900.0f, // position max
				12500 // time
				);
			menuBombAnim2 = new AnimationFloat(
				-400.0f, // position min
				900.0f, // position max
				13150 // time
				);
			menuBombAnim3 = new AnimationFloat(
				-200.0f, // position min
				1100.0f, // position max
				11541 // time
				);
			menuBombAnim4 = new AnimationFloat(
				-400.0f, // position min
				900.0f, // position max
				12854 // time
				);
			bombAnimList.Add(menuBombAnim);
			bombAnimList.Add(menuBombAnim2);
			bombAnimList.Add(menuBombAnim3);
			bombAnimList.Add(menuBombAnim4);
			foreach (AnimationFloat animFloat in bombAnimList)
			{
				animFloat.PlayingMode = Animation.PlayMode.PlayOnce;
				animFloat.InterpolationType = Animation.Interpolation.Linear;
				animFloat.Play();
			}

			// Starting x bases 200 apart; Update replaces each one when its bomb finishes a fall.
			bombXpositions[0] = 0.0f;
			bombXpositions[1] = 200.0f;
			bombXpositions[2] = 400.0f;
			bombXpositions[3] = 600.0f;
		}

		public override void LoadContent()
		{
			base.LoadContent();
			// A content manager is created only if the base did not already provide one.
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

			backgroundTexture = content.Load<Texture2D>("textures/backgrounds/background");

			
			layer_starTexture = content.Load<Texture2D>("textures/backgrounds/layer_star");
			menuBombTexture = content.Load<Texture2D>("textures/backgrounds/menuBomb");
		}

		public override void UnloadContent()
		{
			// Unloads everything this screen loaded through its content manager, including the
			// background texture.
			content.Unload();
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			// The real coveredByOtherScreen value is ignored; false is passed to the base.
			base.Update(gameTime, otherScreenHasFocus, false);

			starRotationAnim.update(gameTime.ElapsedGameTime.Milliseconds);
			backgroundZoomAnim.update(gameTime.ElapsedGameTime.Milliseconds);

			int incrementForRandomGenerator = 123;
			int indexBomb = 0;
			foreach (AnimationFloat animFloat in bombAnimList)
			{
				animFloat.update(gameTime.ElapsedGameTime.Milliseconds);

				// A finished PlayOnce bomb gets a new x in [-200, 800) and falls again. The seed
				// uses only the 0–999 millisecond part of total time. The multiplier grows by 99
				// per restart in the same frame, so two bombs ending at 500 ms get seeds 61500 and
				// 111000.
				if (animFloat.Status == Animation.State.End)
				{
					// random seed! :-)
					Random randomGenerator = new Random(gameTime.TotalGameTime.Milliseconds * incrementForRandomGenerator);
					bombXpositions[indexBomb] = randomGenerator.Next(-200, 800);
					animFloat.Play();

					// increment random seed
					incrementForRandomGenerator += 99;
				}
				// Incremented for every animation, not only restarted ones, so the index stays
				// aligned with bombXpositions.
				indexBomb++;
			}
		}

		public override void Draw(GameTime gameTime)
		{
			SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
			byte fade = TransitionAlpha;
            // The transition alpha goes into all three RGB channels, so fading darkens the image
            // rather than making it transparent.
            Color color = new Color(fade, fade, fade);
			spriteBatch.Begin();
			int index = 0;
			foreach (AnimationFloat animFloat in bombAnimList)
			{
				// x grows by a quarter of y, so a fall from -200 to 900 drifts 275 units right;
				// the -0.5 rotation tilts the sprite to match.
				spriteBatch.ScaledDraw(menuBombTexture,
					new Vector2(
						bombXpositions[index] + (animFloat.GetCurrentValue() * 0.25f),
						animFloat.GetCurrentValue()),
					null,
                    color,
                    - 0.5f,
					Vector2.Zero,
					new Vector2(1.0f, 1.0f),
					SpriteEffects.None,
					0.0f);
				index++;
			}

			// The sprite rotates about origin (256,256) and is drawn five times larger at
			// (270,370).
			spriteBatch.ScaledDraw(layer_starTexture,
				starPosition,
				null,
				color,
				starRotationAnim.GetCurrentValue(),
				starOrigin,
				new Vector2(5.0f, 5.0f),
				SpriteEffects.None,
				0.0f);

			// Using the screen centre as both position and origin makes the zoom grow from the
			// middle rather than the top-left corner.
			spriteBatch.Draw(backgroundTexture,
				Vector2.Zero + backgroundCenter,
				null,
                color,
				0.0f,
				backgroundCenter,
				new Vector2(backgroundZoomAnim.GetCurrentValue(), backgroundZoomAnim.GetCurrentValue()),
				SpriteEffects.None,
				0.0f);

			float reducedScale = 0.7f;
			// The version text is drawn at 70% size at (1100,650), white with black as its second
			// colour.
			DrawVersionNumber(spriteBatch, Assembly.GetExecutingAssembly(), new Vector2(1100.0f, 650.0f), Color.White, Color.Black, reducedScale);
			spriteBatch.End();
		}
	}
}
