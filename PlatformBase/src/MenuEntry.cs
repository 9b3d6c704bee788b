using System;
using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// One entry of a MenuScreen: raises Selected when chosen, and draws itself at the place the
    /// menu's layouter gives.
    /// </summary>
    public abstract class MenuEntry
    {
        Color m_selectedColor = Color.Yellow;
        Color m_unselectedColor = Color.White;

        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Colour of the entry's text when selected.
        /// </summary>
        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set { m_selectedColor = value; }
        }

        /// <summary>
        /// Colour of the entry's text when not selected.
        /// </summary>
        public Color UnselectedColor
        {
            get { return m_unselectedColor; }
            set { m_unselectedColor = value; }
        }

        /// <summary>
        /// Plays the selection sound, then raises Selected.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex a_playerIndex)
        {
            PlaySelectionSound();
            if (Selected != null)
            {
                Selected(this, new PlayerIndexEventArgs(a_playerIndex));
            }
        }

        protected virtual void PlaySelectionSound()
        {
            BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_MenuSelect);
        }

        /// <summary>
        /// Draws the entry at a_position (virtual resolution) into the menu's open sprite batch.
        /// </summary>
        public abstract void Draw(MenuScreen a_screen, Vector2 a_position, bool a_isSelected, GameTime a_gameTime);

        /// <summary>
        /// The screen's colour for a_color at its transition alpha.
        /// </summary>
        protected static Color Fade(MenuScreen a_screen, Color a_color)
        {
            return a_color * (a_screen.TransitionAlpha / 255f);
        }
    }
}
