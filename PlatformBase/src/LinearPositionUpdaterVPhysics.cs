/*
 * Adds vertical physics on top of the base updater's linear motion. The base position supplies X
 * and a reference Y, and this class adds a simulated offset m_y driven by gravity, an optional
 * impulse and speed limits. The simulation runs in fixed 1/120 s steps fed by an accumulator.
 * GetPosition adds the fraction of a step left over, so motion stays smooth between steps, and
 * clamps the result at m_roofY. AssistedUpdate is a separate variable-step path that writes
 * Position directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;


namespace PlatformBase
{
    public class LinearPositionUpdaterVPhysics : LinearPositionUpdater
    {
        public const float mc_nullImpulse = 0.0f;

        private float m_mass;
		private float m_gravity;
        private float m_impulse;

        private float m_impulseFactor;
        private float m_startImpulseRatio;
        private int m_minSpeed;
        private int m_maxSpeed;

        protected bool m_start;
        private double m_startCounter;

        private bool m_assistance;

        /// <summary>
        /// Static initializers run in textual order, so each derived constant sees the one above
        /// it: 120 steps per second, about 8.333 ms per step, or 0.008333 s per step.
        /// </summary>
        private static double m_sNbFpsForPhysic = 120.0;
        private static double m_sNbMsPerFrameForPhysic = 1000.0 / m_sNbFpsForPhysic;
        private static double m_sConstantDeltaS = m_sNbMsPerFrameForPhysic / 1000.0;
        private double m_nbMsAccumulator;

        private float m_roofY;

        protected double m_y_prev;
        protected double m_s_prev;
        protected double m_y;
        protected double m_s;
        protected double m_yPending;

        public LinearPositionUpdaterVPhysics(PlatformBaseDataTypes.LinearPositionUpdaterVPhysicsParams a_params)
            : base(a_params, false)
        {
            m_mass = a_params.Mass;
            m_gravity = a_params.Gravity;
            m_impulse = a_params.Impulse;
            m_startImpulseRatio = a_params.StartImpulseRatio;
            m_minSpeed = a_params.MinSpeed;
            m_maxSpeed = a_params.MaxSpeed;
            m_assistance = a_params.Assistance;
            m_roofY = a_params.RoofY;

            m_impulseFactor = 0.0f;
            m_start = true;
        }

        /// <summary>
        /// The factor scales m_impulse on the next fixed steps. PhysicUpdate clears it once a step
        /// runs, and AssistedUpdate clears it when it reads it.
        /// </summary>
        virtual public void SetApplyImpulse(float a_value)
        {
            m_impulseFactor = a_value;
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            return PhysicUpdate(gameTime);
        }

        /// <summary>
        /// Ignored, because the vertical position comes only from the base position plus the
        /// simulated offset.
        /// </summary>
        public override void SetPosition(Vector2 a_position)
        { }

        public override Vector2 GetPosition()
        {
            Vector2 pos = base.GetPosition();
            float newY = pos.Y + (float)m_y + (float)m_yPending;
            // Reaching the roof sets m_y so that base Y plus m_y equals m_roofY. It then stops the
            // vertical speed, drops the pending fraction and calls the OnReachRoof hook.
            if (newY < m_roofY)
            {
                newY = m_roofY;
                m_y = m_roofY - pos.Y;
                m_s = 0.0;
                m_yPending = 0.0;
                OnReachRoof();
            }
            return new Vector2(pos.X, newY);
        }

        virtual public void OnReachRoof()
        {
        }

        public bool PhysicUpdate(GameTime gameTime)
        {
            float impulse = mc_nullImpulse;
            // The first call runs one step at once, without the accumulator. A non-negative start
            // ratio applies that share of m_impulse. A negative ratio instead suppresses gravity
            // for -ratio seconds; for example, -0.5 gives 60 steps without gravity.
            if (m_start)
            {
                m_start = false;
                if (m_startImpulseRatio >= 0.0f)
                {
                    impulse = m_startImpulseRatio * m_impulse;
                }
                else
                {
                    m_startCounter = -m_startImpulseRatio;
                }
                ApplyPhysics(impulse, m_sConstantDeltaS);
            }
            else
            {
                // The impulse is applied in every fixed step of this frame's loop, and consumed
                // once a step has run; a frame with no step keeps it for the next frame.
                if (m_impulseFactor != 0.0f)
                {
                    impulse = m_impulseFactor * m_impulse;
                    // Any impulse cancels the gravity-free start time that remains.
                    m_startCounter = 0.0;
                }
                m_nbMsAccumulator += gameTime.ElapsedGameTime.TotalMilliseconds;
                // For example, a 20 ms frame runs two 8.333 ms steps and leaves about 3.33 ms.
                // That remainder becomes a pending offset equal to the speed times 0.00333 s.
                while (m_nbMsAccumulator >= m_sNbMsPerFrameForPhysic)
                {
                    ApplyPhysics(impulse, m_sConstantDeltaS);
                    m_impulseFactor = 0.0f;
                    m_nbMsAccumulator -= m_sNbMsPerFrameForPhysic;
                }

                m_yPending = m_s * m_nbMsAccumulator / 1000.0;
            }

            return true;
        }

        /// <summary>
        /// Position advances with the old speed before the speed takes the new acceleration a =
        /// impulse / mass + gravity. The previous values are saved first for AssistedUpdate. A
        /// maxSpeed or minSpeed of zero means no limit, and when the upper clamp applies the lower
        /// check is skipped.
        /// </summary>
        private void ApplyPhysics(float a_impulse, double a_deltaS)
        {
            float gravity = m_gravity;
            if (m_startCounter > 0)
            {
                m_startCounter -= a_deltaS;
                gravity = 0.0f;
            }
            float a = a_impulse / m_mass + gravity;

            m_y_prev = m_y;
            m_s_prev = m_s;

            m_y += m_s * a_deltaS;
            m_s += a * a_deltaS;

            if (m_maxSpeed != 0)
            {
                if (m_s > m_maxSpeed)
                {
                    m_s = m_maxSpeed;
                    return;
                }
            }

            if (m_minSpeed != 0)
            {
                if (m_s < m_minSpeed)
                {
                    m_s = m_minSpeed;
                }
            }
        }

        /// <summary>
        /// Uses m_s_prev as its only speed memory. With a pending impulse, a positive previous
        /// speed drops to zero; otherwise the impulse is added over the frame. Without an impulse,
        /// a negative previous speed drops to zero; otherwise gravity is added. Position then moves
        /// by speed times the frame time.
        /// </summary>
        public bool AssistedUpdate(GameTime gameTime)
        {
            double deltaT = gameTime.ElapsedGameTime.TotalMilliseconds / 1000.0;
            double speed;
            if (m_impulseFactor != 0.0f)
            {
                if (m_s_prev > 0.0)
                {
                    speed = 0.0;
                }
                else
                {
                    speed = m_s_prev + m_impulse * deltaT;
                }
                m_impulseFactor = 0.0f;
            }
            else
            {
                if (m_s_prev < 0.0)
                {
                    speed = 0.0;
                }
                else
                {
                    speed = m_s_prev + m_gravity * deltaT;
                }
            }

            double deltaY = speed * deltaT;
            Position = new Vector2(Position.X, Position.Y + (float)deltaY);
            m_s_prev = speed;

            return true;
        }

        public float Mass
        {
            get
            {
                return m_mass;
            }
            set
            {
                m_mass = value;
            }
        }

        public float Gravity
        {
            get
            {
                return m_gravity;
            }
            set
            {
                m_gravity = value;
            }
        }

        public float Impulse
        {
            get
            {
                return m_impulse;
            }
            set
            {
                m_impulse = value;
            }
        }

        public bool Assistance
        {
            get
            {
                return m_assistance;
            }
            set
            {
                m_assistance = value;
            }
        }
    }
}
