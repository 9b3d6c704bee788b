/*
 * Plays an explosion animation through the linear texture updater and, when the animation loops
 * while the linked fire effect is shown, ends the game on the linked Bomber and hides that effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using Base;


namespace Bomber
{
    public class BomberExplosionTextureUpdater : LinearTextureUpdater
    {

        public Drawable CurrentFx
        {
            get { return m_fx; }
        }
        Drawable m_fx;
        Bomber m_bomber;


        public BomberExplosionTextureUpdater(ContentManager content, string[] a_texNameList, int a_frameLengthMs,
                                            uint a_nbFrames,
                                            Drawable a_fx, Bomber a_bomber)
            : base(content, a_texNameList, a_frameLengthMs, a_nbFrames)
        {
            m_fx = a_fx;
            m_bomber = a_bomber;
        }

        public override void OnLoop()
        {
            // Hiding the effect right after setting game over means a later loop finds it hidden
            // and does not set game over again.
            if (CurrentFx.Visible)
            {
                m_bomber.GameStatus = EGameStatus.Over;
                //turn of fire effet for explostion
                CurrentFx.Visible = false;
            }
        }
    }
}
