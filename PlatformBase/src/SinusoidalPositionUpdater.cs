using System;
using Microsoft.Xna.Framework;
using Base;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    /// <summary>
    /// The linear path (heading for Limit1 first) with a vertical sine offset of Range pixels whose
    /// phase grows by SinSpeed radians per second.
    /// </summary>
    public class SinusoidalPositionUpdater : LinearPositionUpdater
    {
        private float m_range;
        private float m_sinSpeed;
        private double m_phase;

        public SinusoidalPositionUpdater(SinusoidalPositionUpdaterParams a_params)
            : base(new LinearPositionUpdaterParams(a_params.InitialPosition, a_params.Speed, a_params.Limit1, a_params.Limit2, a_params.BiDir), true)
        {
            m_range = a_params.Range;
            m_sinSpeed = a_params.SinSpeed;
            m_phase = 0.0;
        }

        public override bool Update(GameTime gameTime)
        {
            m_phase += m_sinSpeed * gameTime.ElapsedGameTime.TotalSeconds;
            return base.Update(gameTime);
        }

        public override Vector2 GetPosition()
        {
            Vector2 position = base.GetPosition();
            return new Vector2(position.X, position.Y + m_range * (float)Math.Sin(m_phase));
        }
    }
}
