/*
 * A hostage actor that ends the game when bombed. HandleContact asks the base collision actor
 * whether a contact is a crash; if it is, the hostage is tinted dark red, a sound plays, the
 * flopwards manager is notified and m_failure is set. Update then counts m_failureCounterMs down
 * and, once it reaches zero, sets the current bomber's GameStatus to Over. Damage does nothing,
 * and Draw overlays a fixed marker and a pulsing marker on the sprite.
 */
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Base;

namespace Bomber
{
    /// <summary>
    /// Represents a single hostage to save 
    /// </summary>
    public class Hostage : OutlineCollisionActor
    {
        Bomber m_bomber;
        public Bomber CurrentBomber
        {
            set { m_bomber = value; }
            get { return m_bomber; }
        }
        public Hostage(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Bomber a_bomber)
            : base(content, pictureName, collisionName, clusterSet)
        {
            m_bomber = a_bomber;

            // load
            hostage01Tex = content.Load<Texture2D>("textures/sprites/hostage/avoid01");
            hostage02Tex = content.Load<Texture2D>("textures/sprites/hostage/avoid02");

            // Loops between 0.5 and 1 over 350 ms; Draw multiplies the window scale by its current
            // value.
            hostageScaleAnim = new AnimationFloat(0.5f, 1f, 350);
            hostageScaleAnim.InterpolationType = Animation.Interpolation.Ping;
            hostageScaleAnim.PlayingMode = Animation.PlayMode.Loop;
            hostageScaleAnim.Play();
        }
        private Texture2D hostage01Tex;
        private Texture2D hostage02Tex;
        private AnimationFloat hostageScaleAnim;

        private bool m_failure = false;
        /// <summary>
        /// Delay from the first crashing contact to game over; it is never reset, so later contacts
        /// do not extend it.
        /// </summary>
        private double m_failureCounterMs = 1500;
        
        public override bool HandleContact(
            PlatformBase.Collider a_collider,
            ref CollisionStruct collisionStruct )
        {
            bool hasCrashed = base.HandleContact(a_collider, ref collisionStruct);

            // Each contact the base reports as a crash repeats the tint, the sound and the manager
            // notification.
            if (hasCrashed)
            {
                TintColor = Color.DarkRed;

                BomberAudio.Instance.PlaySoundEffect((int)ESoundEffect.bombHostages);
                m_failure = true;
                BomberSingleton.FlopwardsManager.HostageBombed();
            }
            return hasCrashed;
        }

        public override void Damage(Texture2D a_tex, Color[] a_impactTextureData, Point a_position)
        {
            // Hostage should not be damaged
            return;
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (m_failure)
            {
                // Subtracts fractional milliseconds: at about 16.7 ms per update, 1500 ms runs out
                // after roughly 90 updates, and from then on every update sets GameStatus to Over.
                m_failureCounterMs -= gameTime.ElapsedGameTime.TotalMilliseconds;

                if (m_failureCounterMs <= 0)
                {
                    CurrentBomber.GameStatus = EGameStatus.Over;
                }
            }

            hostageScaleAnim.update(gameTime.ElapsedGameTime.Milliseconds);
            return true;
        }

        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            base.Draw(spriteBatch, a_displayWindow);

            // This uses integer division, so a 33-pixel-wide texture gives an origin x of 16; both
            // markers use this origin.
            Vector2 origin = new Vector2(hostage01Tex.Width / 2, hostage01Tex.Height / 2);

            Rectangle windowSpriteRectangle = new Rectangle();
            a_displayWindow.TransformSpriteRectangle(OffsetedSpriteRectangle, out windowSpriteRectangle, false);

            Vector2 windowOrigin = new Vector2(windowSpriteRectangle.X + windowSpriteRectangle.Width * 0.5f,
                windowSpriteRectangle.Y + windowSpriteRectangle.Height * 0.5f);
            // A 128-wide sprite rectangle shown 64 wide gives 0.5, and a pulse of 0.8 then gives
            // 0.4.
            Vector2 windowScale = (float)windowSpriteRectangle.Width / OffsetedSpriteRectangle.Width * new Vector2(hostageScaleAnim.GetCurrentValue(), hostageScaleAnim.GetCurrentValue());

            // The first marker keeps scale 1 and is not scaled to the window.
            spriteBatch.Draw(hostage01Tex, windowOrigin, null, Color.White, 0,
                origin, new Vector2(1, 1), SpriteEffects.None, 0);

            spriteBatch.Draw(hostage02Tex, windowOrigin, null, Color.White, 0,
                origin, windowScale, SpriteEffects.None, 0);
        }
    }
}
