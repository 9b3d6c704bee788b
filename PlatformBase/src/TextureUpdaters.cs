/*
 * Two texture updaters for actors. LinearTextureUpdater is a looping animation: it picks its frame
 * from an accumulated clock and reports each wrap through OnLoop. SwitchTextureUpdater loads a
 * first list of textures and shows the first one, leaving the choice of frame and the meaning of
 * Switch to subclasses. Both Update methods return true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    /// <summary>
    /// Plays nbFrames frames of frameLengthMs each in turn, and calls OnLoop each time it wraps
    /// past the last frame.
    /// </summary>
    public class LinearTextureUpdater : ITextureUpdater
    {
        private Texture2D[] m_textures;
        private int m_frameLengthMs;
        private double m_clockMs;
        private int m_currentFrame;

        /// <summary>
        /// Loads the first a_nbFrames names in order, so a_texNames must hold at least that many.
        /// </summary>
        public LinearTextureUpdater(ContentManager content, string[] a_texNames, int a_frameLengthMs, uint a_nbFrames)
        {
            m_frameLengthMs = a_frameLengthMs;
            m_textures = new Texture2D[a_nbFrames];
            for (int i = 0; i < m_textures.Length; i++)
            {
                m_textures[i] = content.Load<Texture2D>(a_texNames[i]);
            }
            m_clockMs = 0.0;
            m_currentFrame = 0;
        }

        public virtual bool Update(GameTime gameTime)
        {
            // Counting whole cycles before and after adding the elapsed time makes OnLoop run once
            // per wrap, even when one long step covers several cycles. With 4 frames of 100 ms, a
            // clock going from 350 to 1250 gives loops 0 and then 3, so OnLoop runs three times
            // and the frame is 12 % 4 = 0.
            double cycleMs = (double)m_frameLengthMs * m_textures.Length;
            long loopsBefore = (long)(m_clockMs / cycleMs);
            m_clockMs += gameTime.ElapsedGameTime.TotalMilliseconds;
            long loopsAfter = (long)(m_clockMs / cycleMs);
            // The frame comes from the total clock rather than from a step counter, so a long step
            // skips frames instead of falling behind.
            m_currentFrame = (int)(m_clockMs / m_frameLengthMs) % m_textures.Length;
            for (long i = loopsBefore; i < loopsAfter; i++)
            {
                OnLoop();
            }
            return true;
        }

        public virtual void OnLoop()
        {
        }

        public Texture2D CurrentTex
        {
            get { return m_textures[m_currentFrame]; }
        }
    }

    /// <summary>
    /// Shows CurrentTex, first the first texture of TexFirstList; subclasses pick frames and say
    /// what Switch does.
    /// </summary>
    public class SwitchTextureUpdater : ITextureUpdater
    {
        private Texture2D[] m_texFirstList;
        private Texture2D m_currentTex;

        public SwitchTextureUpdater(ContentManager content, SwitchTextureUpdaterParams a_params)
        {
            m_texFirstList = new Texture2D[a_params.TexNameFirstList.Length];
            for (int i = 0; i < m_texFirstList.Length; i++)
            {
                m_texFirstList[i] = content.Load<Texture2D>(a_params.TexNameFirstList[i]);
            }
            // With an empty list, CurrentTex stays null until something sets it.
            if (m_texFirstList.Length > 0)
            {
                m_currentTex = m_texFirstList[0];
            }
        }

        public virtual bool Update(GameTime gameTime)
        {
            return true;
        }

        public virtual void Switch()
        {
        }

        public Texture2D[] TexFirstList
        {
            get { return m_texFirstList; }
        }

        public Texture2D CurrentTex
        {
            get { return m_currentTex; }
            // The setter lets subclasses show any texture, not only one from TexFirstList.
            set { m_currentTex = value; }
        }
    }
}
