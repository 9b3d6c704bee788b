/*
 * Game-specific screen manager. It preloads gameplay textures and keeps them in a list. It allows
 * network session creation only while the top screen is not gameplay. After the base draws the
 * screens, it draws the rewards and flopwards messages on top. SplashScreenSleep is overridden
 * with an empty body.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;

namespace Bomber
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains a stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen.
    /// </summary>
    public class ScreenManagerBomber : ScreenManager
    {
        /// <summary>
        /// Holds every texture loaded by ForceResourcesToLoad, so this manager keeps a reference to
        /// each one for its lifetime.
        /// </summary>
        private List<object> m_contentList = new List<object>();

        public ScreenManagerBomber(Game game) : base(game)
        { }

        //-----------------------------------------------------
        protected override void LoadContent()
        {
            base.LoadContent();
        }

        //-----------------------------------------------------
        public override void SplashScreenSleep()
        {
        }

        //-----------------------------------------------------
        public override void ForceResourcesToLoad()
        {
            // Loading through the content manager up front lets later Load calls with the same
            // asset names get the cached asset instead of reading it during play. This first group
            // holds the plane explosion frames.
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane01"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane02"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane03"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane04"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane05"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane06"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane07"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane08"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane09"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane12"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane13"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane14"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane15"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane16"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane17"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane18"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane19"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane20"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_plane21"));
            // The big impact sprite, then the bomber sprites: three easyBomber textures and three
            // matching NoDrop textures.
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Impact/impact_big"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombers/easyBomber"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombers/easyBomber2"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombers/easyBomber3"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombers/easyBomberNoDrop"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombers/easyBomberNoDrop2"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombers/easyBomberNoDrop3"));
            // The bomb texture is loaded together with its _COL counterpart, as the target truck
            // is at the end of the list.
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombs/bomb2"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Bombs/bomb2_COL"));
            // Big explosion frames 01 to 10, followed by the big impact sprite.
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big01"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big02"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big03"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big04"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big05"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big06"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big07"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big08"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big09"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/explosions/explo_big10"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/Impact/impact_big"));
            // Level 1 background and its rock, base and ground pieces, then the target truck
            // textures.
            m_contentList.Add(content.Load<Texture2D>("textures/backgrounds/backLevel_01"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/landscape/rock_02"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/landscape/base_02"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/landscape/ground_02"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/target/targetTruck2"));
            m_contentList.Add(content.Load<Texture2D>("textures/sprites/target/targetTruck2_COL"));
        }

        //--------------------------------------------
        public override bool NetworkSessionCreationIsAllowed()
        {
            // An empty screen stack returns false. The check compares the exact runtime type, so a
            // screen derived from GameplayScreen on top would still allow creation.
            if (screens.Count > 0 &&
                screens[screens.Count - 1].GetType() != typeof(GameplayScreen))
            {
                return true;
            }

            else
            {
                return false;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The messages are drawn after base.Draw so they sit above every screen.
            // BomberSingleton.Initialize must have run before the first Draw, because both
            // managers are read from it.
            base.Draw(gameTime);

            BomberSingleton.RewardsManager.DrawMessage(gameTime);
            BomberSingleton.FlopwardsManager.DrawMessage(gameTime);
        }
    }
}
