/*
 * Mission picker made of two parts: a locked-icon entry type with its own selection sound, and a
 * menu screen with 32 mission icons, a title and a background. LoadContent decides for each
 * mission whether it is locked. Only unlocked entries show a two-digit number and get a Selected
 * handler. That handler parses the number back, stores it as the gamer's level and resumes the
 * game.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Base;

namespace Bomber
{
    class MenuEntryIconLevelLocked : MenuEntryIcon
    {
        public MenuEntryIconLevelLocked(Texture2D a_iconTex, Texture2D a_selectionHalo) : base(a_iconTex, a_selectionHalo)
        {
        }

        /// <summary>
        /// Swaps in the locked-level sound; LoadContent attaches no Selected handler to locked
        /// entries.
        /// </summary>
        protected override void PlaySelectionSound()
        {
            BomberAudio.Instance.PlaySoundEffect((int)ESoundEffect.menuLockedLevelSelect);
        }
    }

    class LevelSelectionScreen : MenuScreen
    {
        SpriteFont m_titleFont;
        String m_titleText;

        Vector2 m_titlePosition = new Vector2(128, 80);

        Texture2D m_background;

        public LevelSelectionScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
            // The title is chosen once, at construction, from the sequence status at that moment.
            if (Sequencer.SequenceStatus == ESequenceStatus.Trial)
            {
                m_titleText = "Select start mission (unlock feature disabled in demo):";
            }
            else
            {
                m_titleText = "Select start mission:";
            }
        }

        //---------------------------------------
        public override void LoadContent()
        {
            base.LoadContent();

            m_titleFont = Content.Load<SpriteFont>("ledFONT");
            m_background = Content.Load<Texture2D>("textures/backgrounds/tutorialScreen");

            //Mission Button
            for (int i = 1; i <= 32; i++)
            {
                MenuEntryIcon menuMission;

                // Missions run from 1 to 32. In trial mode only mission 1 is open. Otherwise a
                // mission is locked when its number exceeds UnlockedRealLevel; with 5 unlocked,
                // missions 1–5 are open and 6–32 locked.
                bool missionLocked = false;
                {
                    if (Sequencer.SequenceStatus == ESequenceStatus.Trial)
                    {
                        missionLocked = (i == 1) ? false : true;
                    }
                    else
                    {
                        missionLocked = (i > GamerProgression.ms_gamerProgression.UnlockedRealLevel) ? true : false;
                    }
                }

                if (missionLocked)
                {
                    menuMission = new MenuEntryIconLevelLocked(Content.Load<Texture2D>("textures/frontend/menuIcon_MissionLocked"), Content.Load<Texture2D>("textures/frontend/menuIconHaloMission"));
                }
                else
                {
                    //format the text
                    string missionNumber = i.ToString("00");
                    // The "00" format gives 01 to 32. MissionEntrySelected reads this text back as
                    // the level number, so changing the format changes which level is chosen.
                    menuMission = new MenuEntryIconWithText(Content.Load<Texture2D>("textures/frontend/menuIcon_Mission"), Content.Load<Texture2D>("textures/frontend/menuIconHaloMission"), missionNumber,
                        Content.Load<SpriteFont>("ledFONT"), new Vector2(25, 55));
                    menuMission.SelectedColor = Color.White;
                    menuMission.UnselectedColor = Color.Black;
                    menuMission.Selected += new EventHandler<PlayerIndexEventArgs>(MissionEntrySelected);
                }

                MenuEntries.Add(menuMission);
            }
        }

        //----------------------------------------
        void MissionEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Only MenuEntryIconWithText entries carry a number, so for any other sender
            // levelIndex stays 0.
            MenuEntryIconWithText menuWithIcon = sender as MenuEntryIconWithText;

            int levelIndex = 0;
            if (menuWithIcon != null)
            {
                String indexText = menuWithIcon.IconText;
                // Text that does not parse as an integer is swallowed by the catch, leaving
                // levelIndex at 0.
                try
                {
                    levelIndex = Convert.ToInt32(indexText);
                }
                catch
                {
                }
            }
            // The parsed number (7 from "07", for example) passes through
            // Sequencer.ConvertLevelToHigh before being stored as the level. The game is then
            // resumed with this event's arguments.
            GamerProgression.ms_gamerProgression.Level = Sequencer.ConvertLevelToHigh(levelIndex);
            Sequencer.ConfirmResumeGame(null, e);
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            byte fade = TransitionAlpha;
            // Here the fade darkens only the background's RGB, while the title colour carries the
            // fade as its alpha.
            Color colorWhite = new Color(fade, fade, fade);
            Color colorYellow = new Color(BomberDefaultColors.textYellow.R, BomberDefaultColors.textYellow.G, BomberDefaultColors.textYellow.B, fade);


            spriteBatch.Begin();
            spriteBatch.Draw(m_background, new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height), colorWhite);
            spriteBatch.ScaledDrawString(
                m_titleFont, 
                m_titleText,
                m_titlePosition,
                colorYellow,
                0,
                Vector2.Zero,
                0.6f);
            spriteBatch.End();      

            base.Draw(gameTime);
        }
    }
}
