/*
 * Ends the demo by showing EndingScreen's demo-over background, with a looped trailer video drawn
 * into a fixed rectangle. It opens the ending menu two seconds after the screen starts updating.
 * The video player is created in LoadContent, which must run before Update or Draw. Update stops
 * and drops the player as soon as the game reports it is not in trial mode, and Draw skips the
 * video from then on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using Microsoft.Xna.Framework.Media;

   

namespace Bomber
{
    /// <summary>
    /// Ending screen of the demo, playing the trailer video
    /// </summary>
    public class EndingDemoScreen : EndingScreen
    {
        #region Fields

        
        /// <summary>
        /// Set once the ending menu has been pushed, so the menu is added only once.
        /// </summary>
        bool m_bMenuDisplayed;
        Base.TimerClock m_timerClock;
        Microsoft.Xna.Framework.Media.Video video;
        Microsoft.Xna.Framework.Media.VideoPlayer player;
        Texture2D videoTexture;
        /// <summary>
        /// Set once the player has been stopped, so Stop is called only once and never on the
        /// nulled player.
        /// </summary>
        bool m_playerToStopAlreadyAsked;       
        #endregion // Fields


        #region Initialization
        

        public EndingDemoScreen():base(EGameStatus.DemoOver)
        {
            // Counts 2000 ms before the ending menu appears.
            m_timerClock = new TimerClock(2000);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The base call creates the content manager if needed and loads the demo-over
            // background that this screen draws under the video.
            base.LoadContent();
           
            // video playing
            video = content.Load<Microsoft.Xna.Framework.Media.Video>("videos/trailer");
            player = new Microsoft.Xna.Framework.Media.VideoPlayer();
            player.IsLooped = true;
            player.Play(video);     
       
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            /**
             * Base update method
             */
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            /**
             * Start the main menu if the clock has ended
             */
            if (!m_bMenuDisplayed)
            {
                // Elapsed time is truncated to whole milliseconds before it is passed to the
                // timer.
                m_timerClock.UpdateClock((int)gameTime.ElapsedGameTime.TotalMilliseconds);
                if (m_timerClock.CheckEnded())
                {
                    m_bMenuDisplayed = true;
                    IMenuEntriesLayouter layouter = new GridMenuLayouter(2,170,170,BomberLayoutPosition.EndDemoMenuPos);
                    // The menu receives this screen and is pushed for the same controlling player.
                    GameScreen startMenuScreen = new EndingDemoMenuScreen(this, layouter);
                    ScreenManager.AddScreen(startMenuScreen, ControllingPlayer);
                }
            }

            if (m_playerToStopAlreadyAsked)
                return;

            // Outside trial mode the trailer is stopped and released; the menu timer above still
            // runs because it comes before the early return.
            if (!GameStateManagementGame.IsTrialMode())
            {
                m_playerToStopAlreadyAsked = true;
                player.Stop();
                player = null;            
            }
           
        }

        #endregion // Initialization


        #region Draw

        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            if (player == null)
                return;

            videoTexture = player.GetTexture();
            // Fixed screen-space rectangle for the video: 520 by 292 pixels, with its top-left
            // corner at (641, 168).
            Rectangle screen = new Rectangle(641, 168, 520, 292);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            
            // Draw the video, if we have a texture to draw.
            if (videoTexture != null)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(videoTexture, screen, Color.White);
                spriteBatch.End();
            }

        }


        #endregion // Draw
    }
}
