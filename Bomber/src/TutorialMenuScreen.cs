/*
 * Shows a briefing page built from a TutorialParams: a background, a character picture whose x
 * position follows an animation, and three texts revealed in turn. The constructor turns escaped
 * line breaks in the texts into real ones before LoadContent builds the AppearingString objects
 * from them. Update advances the mission text only once the title is done, and the sentence only
 * once the mission is done. The single Start entry calls Sequencer.Success; cancelling plays a
 * sound and opens a pause menu on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using BomberDataTypes;
using Microsoft.Xna.Framework.GamerServices;

namespace Bomber
{
    internal class TutorialMenuScreen : Base.MenuScreen
    {
        Microsoft.Xna.Framework.Graphics.Texture2D tutoBackground;
        Microsoft.Xna.Framework.Graphics.Texture2D characterTex;
        Base.AnimationFloat characterPositionAnim;
        BomberDataTypes.TutorialParams m_params;
        Base.AppearingString appTitle;
        Base.AppearingString appString1;
        Base.AppearingString appString2;
        /// <summary>
        /// Only the RGB of these two colors is used; Draw replaces their alpha with the transition
        /// fade.
        /// </summary>
        private Color textColor = BomberDefaultColors.textYellow;
        private Color text2Color = BomberDefaultColors.textGreen;

        Microsoft.Xna.Framework.Graphics.SpriteFont tutoFont;

        /// <summary>
        /// Once true, Update stops asking the sequencer about leaving trial mode.
        /// </summary>
        bool m_exitTrialAlreadyAsked;

        public TutorialMenuScreen(Base.IMenuEntriesLayouter a_layouter, TutorialParams a_params)
            : base(a_layouter)
        {
            m_params = a_params;
            // A backslash followed by n in the text becomes a real line break; Title, Mission and
            // Sentence must be non-null, since Replace on null throws.
            m_params.Title = m_params.Title.Replace("\\n", "\n");
            m_params.Mission = m_params.Mission.Replace("\\n", "\n");
            m_params.Sentence = m_params.Sentence.Replace("\\n", "\n");
        }

        public override void LoadContent()
        {
            base.LoadContent();

            tutoFont = Content.Load<SpriteFont>("ledFONT");
            // Built from the texts already converted in the constructor; the title uses 0.025f and
            // the other two 0.05f.
            appTitle = new Base.AppearingString(m_params.Title, 0.025f);
            appString1 = new Base.AppearingString(m_params.Mission, 0.05f);
            appString2 = new Base.AppearingString(m_params.Sentence, 0.05f);

            tutoBackground = Content.Load<Texture2D>("textures/backgrounds/tutorialScreen");

            // characterTex is set only for the nine listed TutoCharacter values, each loading a
            // texture of matching name under textures/backgrounds.
            switch (m_params.Character)
            {
                case TutoCharacter.Girl:
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/girl");
                    break;
                case TutoCharacter.Soldier: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/soldier");
                    break;
                case TutoCharacter.ennemy_mustache: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/ennemy_mustache");
                    break;
                case TutoCharacter.ennemy_von: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/ennemy_von");
                    break;
                case TutoCharacter.ennemy_mekanus: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/ennemy_mekanus");
                    break;
                case TutoCharacter.aircraft_speedy: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/aircraft_speedy");
                    break;
                case TutoCharacter.aircraft_medium: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/aircraft_medium");
                    break;
                case TutoCharacter.aircraft_helico: 
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/aircraft_helico");
                    break;
                case TutoCharacter.aircraft_jetpack:
                    characterTex = Content.Load<Texture2D>("textures/backgrounds/aircraft_jetpack");
                    break;
            }

            // Draw uses this animation's current value as the character's x coordinate; it plays
            // once with linear interpolation and is advanced by Update.
            characterPositionAnim = new Base.AnimationFloat(-600, 0, 1000);
            characterPositionAnim.PlayingMode = Base.Animation.PlayMode.PlayOnce;
            characterPositionAnim.InterpolationType = Base.Animation.Interpolation.Linear;
            characterPositionAnim.Play();

            Base.MenuEntryIcon entry1 = new Base.MenuEntryIcon(
                Content.Load<Texture2D>("textures/frontend/menuIcon_Start"),
                Content.Load<Texture2D>("textures/frontend/menuIconHalo"));
            entry1.Selected += PlayGameMenuEntrySelected;
            MenuEntries.Add(entry1);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);



            if (!m_exitTrialAlreadyAsked && Sequencer.CheckTreatTrialModeExit(ScreenManager))
            {
                m_exitTrialAlreadyAsked = true;
            }
            

            // Milliseconds is the millisecond part of the elapsed TimeSpan (0 to 999), not the
            // total; a 16.7 ms frame adds 16.
            characterPositionAnim.update(gameTime.ElapsedGameTime.Milliseconds);

            appTitle.update(gameTime);

            // Chained reveal: the mission text advances only once the title IsDone, and the
            // sentence only once the mission IsDone, so the three fill in one after another.
            if (appTitle.IsDone)
            {
                appString1.update(gameTime);

                if (appString1.IsDone)
                {
                    appString2.update(gameTime);
                }
            }
                
        }

        private void PlayGameMenuEntrySelected(object sender, Base.PlayerIndexEventArgs e)
        {
            // Reports success to the sequencer for the player who chose Start.
            Sequencer.Success(ScreenManager, e.PlayerIndex);
        }

        protected override void OnCancel(Microsoft.Xna.Framework.PlayerIndex playerIndex)
        {
            // Plays the selection-change sound, then pushes a PauseMenuScreen at
            // BomberLayoutPosition.PauseMenuPos over this screen.
            Base.BaseAudio.Instance.PlaySoundEffect(Base.BaseAudio.eSoundID.SFX_MenuChangeSelection);

            Base.IMenuEntriesLayouter layouter = new Base.GridMenuLayouter(1, 100, 100, BomberLayoutPosition.PauseMenuPos);
            ScreenManager.AddScreen(new PauseMenuScreen(layouter), ControllingPlayer);
        }

        public override void Draw(GameTime gameTime)
        {
            Base.SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // All four channels of color take the fade, so 255 draws textures as loaded and lower
            // values darken and fade them together.
            byte fade = TransitionAlpha;
            Color color = new Color(fade, fade, fade, fade);
            Color color2 = new Color(textColor.R, textColor.G, textColor.B, fade);
            Color color3 = new Color(text2Color.R, text2Color.G, text2Color.B, fade);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // The destination rectangle equals the texture's own size, so the background is drawn
            // unscaled from the top-left corner.
            spriteBatch.Draw(tutoBackground, new Rectangle(0, 0, tutoBackground.Width, tutoBackground.Height), color);

            spriteBatch.Draw(characterTex, new Vector2(characterPositionAnim.GetCurrentValue(), 0), null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);


            // The title is drawn at full scale and the two body texts at half scale, the sentence
            // in the second color.
            spriteBatch.ScaledDrawString(tutoFont, appTitle.ResultString, new Vector2(350, 95), color2, 0, Vector2.Zero, 1.0f);
            spriteBatch.ScaledDrawString(tutoFont, appString1.ResultString, new Vector2(380, 180), color2, 0, Vector2.Zero, 0.5f);
            spriteBatch.ScaledDrawString(tutoFont, appString2.ResultString, new Vector2(380, 420), color3, 0, Vector2.Zero, 0.5f);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }

}
