using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Base
{
    /// <summary>
    /// A screen of menu entries placed by a layouter. The directions move the selection, select
    /// raises the selected entry's Selected, cancel calls OnCancel.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> m_menuEntries = new List<MenuEntry>();
        IMenuEntriesLayouter m_layouter;
        protected int m_selectedEntry = 0;

        public MenuScreen(IMenuEntriesLayouter a_layouter)
        {
            m_layouter = a_layouter;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        protected IList<MenuEntry> MenuEntries
        {
            get { return m_menuEntries; }
        }

        /// <summary>
        /// The content manager the menu loads its icons and fonts with.
        /// </summary>
        public ContentManager Content
        {
            get { return ScreenManager.Content; }
        }

        public override void HandleInput(InputState input)
        {
            if (m_menuEntries.Count == 0)
                return;

            int count = m_menuEntries.Count;
            if (input.IsMenuLeft(ControllingPlayer))
                ChangeSelection(m_layouter.Left(m_selectedEntry, count));
            if (input.IsMenuRight(ControllingPlayer))
                ChangeSelection(m_layouter.Right(m_selectedEntry, count));
            if (input.IsMenuUp(ControllingPlayer))
                ChangeSelection(m_layouter.Up(m_selectedEntry, count));
            if (input.IsMenuDown(ControllingPlayer))
                ChangeSelection(m_layouter.Down(m_selectedEntry, count));

            PlayerIndex playerIndex;
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(m_selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        void ChangeSelection(int a_entry)
        {
            if (a_entry != m_selectedEntry)
            {
                m_selectedEntry = a_entry;
                BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_MenuChangeSelection);
            }
        }

        protected virtual void OnSelectEntry(int a_entryIndex, PlayerIndex a_playerIndex)
        {
            m_menuEntries[a_entryIndex].OnSelectEntry(a_playerIndex);
        }

        /// <summary>
        /// Cancel: plays the cancel sound and leaves the screen.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            BaseAudio.Instance.PlaySoundEffect(BaseAudio.eSoundID.SFX_MenuCancel);
            ExitScreen();
        }

        /// <summary>
        /// OnCancel as an event handler, for an entry that leaves the menu.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// Draws the entries; they slide in from the left and out to the right.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            spriteBatch.Begin();
            for (int i = 0; i < m_menuEntries.Count; i++)
            {
                Vector2 position = m_layouter.GetEntryPosition(i);
                if (ScreenState == ScreenState.TransitionOn)
                    position.X -= transitionOffset * 256;
                else
                    position.X += transitionOffset * 512;

                m_menuEntries[i].Draw(this, position, i == m_selectedEntry, gameTime);
            }
            spriteBatch.End();
        }
    }
}
