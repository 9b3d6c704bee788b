/*
 * A rotating actor that swings its rotation between about zero and a quarter turn, pausing at each
 * end. Each Update adds m_speed radians per second, scaled by the frame time. On passing an end it
 * clamps the rotation, flips the sign of the speed and waits just over 500 ms.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class DrawBridge : RotationActor
    {
        private bool m_isStopped;
        private int m_sinceStopMs;

        public DrawBridge(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, float a_speed, int a_rotationCenterX, int a_rotationCenterY)
            : base(content, pictureName, collisionName, clusterSet, a_collider, a_speed, a_rotationCenterX, a_rotationCenterY)
        {
            m_isStopped = false;
            // Starts just above the 0.00001 lower bound, so a positive speed moves away from that
            // end without stopping first.
            Rotation = 0.001f;
        }

        public override bool Update(GameTime gameTime)
        {
            float elapsedMs = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // pause aux extremites de la course
            if (m_isStopped)
            {
                m_sinceStopMs += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                // The frame that ends the pause falls through and rotates by that frame's time.
                // For example, at speed 1 with 16 ms frames, rotation grows by 0.016 radians per
                // frame.
                if (m_sinceStopMs > 500)
                {
                    m_isStopped = false;
                }
                else
                {
                    return false;
                }
            }

            Rotation += elapsedMs * m_speed / 1000.0f;
            if (Rotation > MathHelper.PiOver2)
            {
                Rotation = MathHelper.PiOver2;
                m_isStopped = true;
                m_sinceStopMs = 0;
                m_speed = -m_speed;
            }
            else if (Rotation < 0.00001f)
            {
                Rotation = 0.00001f;
                m_isStopped = true;
                m_sinceStopMs = 0;
                m_speed = -m_speed;
            }

            return true;
        }
    }
}
