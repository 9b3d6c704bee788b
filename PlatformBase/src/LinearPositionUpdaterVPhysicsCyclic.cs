/*
 * Each time the base linear motion reports its end, clears the simulated offset, speed and pending
 * fraction and re-arms the start step. Every cycle therefore begins with the same start impulse or
 * gravity-free delay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;


namespace PlatformBase
{
    public class LinearPositionUpdaterVPhysicsCyclic : LinearPositionUpdaterVPhysics
    {
        public LinearPositionUpdaterVPhysicsCyclic(PlatformBaseDataTypes.LinearPositionUpdaterVPhysicsParams a_params)
            : base(a_params)
        { }

        public override void OnReachEnd()
        {
            m_start = true;
            m_y_prev = 0.0;
            m_s_prev = 0.0;

            m_y = 0.0;
            m_s = 0.0;
            m_yPending = 0.0;
        }
    }
}
