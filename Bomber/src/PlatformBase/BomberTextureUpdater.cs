/*
 * Animates the bomber sprite, choosing each frame from one of two texture sequences depending on
 * whether the bomber can drop a bomb at that moment. The constructor loads the no-drop sequence,
 * while the drop-ready sequence comes from the base SwitchTextureUpdater. Both sequences are
 * indexed by the same frame number, derived from an accumulated clock. Switch mirrors the bomber
 * sprite instead of swapping texture lists.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;
using BomberDataTypes;
using PlatformBaseDataTypes;


namespace PlatformBase 
{
    /// <summary>
    /// A texture updater intended to the bomber, that enables to have a bomb with light or without light according to
    /// the bomber.CanDrop flag
    /// </summary>
    public class BomberTextureUpdater : SwitchTextureUpdater
    {
        #region Fields

        private Texture2D[] m_TexFirstNoDropList = null;
        private Bomber.Bomber m_bomber;
        private bool m_currentBombAbility;
        private int m_currentFrame;
        private int m_frameLengthMs;
        private int m_totalAnimationTime;
        private int m_clock;
        private int m_nbFrames;

        #endregion // Fields


        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BomberTextureUpdater(ContentManager content, Bomber.Bomber a_bomber, BomberTextureUpdaterParams a_params)
            :
            base(content, a_params)
        {
            m_bomber = a_bomber;
            m_currentBombAbility = true;
            /*
             * Load the texture lists to be switched between
             */
            m_TexFirstNoDropList = new Texture2D[a_params.TexNameFirstNoDropList.Length];
            // Every name in the no-drop list is loaded now, and the list's length sets the frame
            // count used in Update.
            for (int i = 0; i < a_params.TexNameFirstNoDropList.Length; i++)
            {
                m_TexFirstNoDropList[i] = content.Load<Texture2D>(a_params.TexNameFirstNoDropList[i]);
            }
 	        
            /**
             * Setting texture update parameter 
             */
            m_currentFrame = 0;
            m_clock = 0;
            m_frameLengthMs = a_params.FrameLengthMs;
            m_totalAnimationTime = m_TexFirstNoDropList.Length * m_frameLengthMs;
            // The frame count comes from the no-drop list, so TexFirstList needs at least as many
            // textures for the shared index to stay in range.
            m_nbFrames = m_TexFirstNoDropList.Length;

        }


        #endregion // Initialization


        #region Update and Draw

        /// <summary>
        /// Switch the orientation of the textures left to right
        /// </summary>
        public override void Switch()
        {
            // Toggles the bomber's sprite effect between none and horizontal flip; any other
            // current value is replaced with none.
            if (m_bomber.CurrentSpriteEffects == SpriteEffects.None)
            {
                m_bomber.CurrentSpriteEffects = SpriteEffects.FlipHorizontally;
            }
            else
            {
                m_bomber.CurrentSpriteEffects = SpriteEffects.None;
            }
        }


        public override bool Update(GameTime gameTime)
        {
            int elapsedTimeMs = gameTime.ElapsedGameTime.Milliseconds;
            Clock += elapsedTimeMs;
            // Frame example: with 100 ms frames, 4 frames and a clock of 730 ms, 730 / 100 = 7 and
            // 7 % 4 = 3, so frame 3 is shown.
            m_currentFrame = (Clock / m_frameLengthMs) % m_nbFrames;

            // CanDrop is read every frame, so the bomb light follows it, including its false value
            // while the bomber is ghosting.
            m_currentBombAbility = m_bomber.CanDrop;
            if (m_currentBombAbility == true)
            {
                CurrentTex = TexFirstList[m_currentFrame];
            }
            else
            {
                CurrentTex = m_TexFirstNoDropList[m_currentFrame];
            }

            return true;
        }


        #endregion // Update and Draw

        #region accessor
        
        public int Clock
        {
            get { return m_clock; }
            set { m_clock = value; }
        }


        #endregion
    }
}
