using Microsoft.Xna.Framework;
using Base;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    /// <summary>
    /// Moves Position from the initial position along the line between its two Targets (Limit1,
    /// Limit2) at Speed pixels per second, kept inside the box MinLimit..MaxLimit. Dir is the unit
    /// vector of the current leg, from the end it left towards the end it heads for; a negative
    /// Speed moves against Dir. initialDir true heads for Limit1 first, false for Limit2 first.
    /// At an end OnReachEnd runs; a bidirectional updater then turns back, another starts its path
    /// again from the initial position.
    /// </summary>
    public class LinearPositionUpdater : IPositionUpdater
    {
        private Vector2 m_initialPosition;
        private Vector2 m_position;
        private float m_speed;
        private Vector2 m_dir;
        private Vector2 m_limit1;
        private Vector2 m_limit2;
        private bool m_biDir;
        private Vector2[] m_targets;
        private int m_targetIndex;
        private int m_initialTargetIndex;
        private Vector2 m_minLimit;
        private Vector2 m_maxLimit;

        public LinearPositionUpdater(LinearPositionUpdaterParams a_params, bool a_initialDir)
        {
            m_initialPosition = a_params.InitialPosition;
            m_position = a_params.InitialPosition;
            m_speed = a_params.Speed;
            m_limit1 = a_params.Limit1;
            m_limit2 = a_params.Limit2;
            m_biDir = a_params.BiDir;
            m_targets = new Vector2[] { a_params.Limit1, a_params.Limit2 };
            m_initialTargetIndex = a_initialDir ? 0 : 1;
            m_targetIndex = m_initialTargetIndex;
            // The box holds both ends and the start, so a start off the line is not pulled onto it.
            m_minLimit = Vector2.Min(Vector2.Min(a_params.Limit1, a_params.Limit2), a_params.InitialPosition);
            m_maxLimit = Vector2.Max(Vector2.Max(a_params.Limit1, a_params.Limit2), a_params.InitialPosition);
            ComputeDir();
        }

        private void ComputeDir()
        {
            m_dir = m_targets[m_targetIndex] - m_targets[1 - m_targetIndex];
            if (m_dir != Vector2.Zero)
            {
                m_dir.Normalize();
            }
        }

        public virtual bool Update(GameTime gameTime)
        {
            float deltaS = (float)gameTime.ElapsedGameTime.TotalSeconds;
            m_position += m_dir * m_speed * deltaS;

            // Distance along the leg from the end it left; the end ahead depends on Speed's sign.
            Vector2 from = m_targets[1 - m_targetIndex];
            Vector2 to = m_targets[m_targetIndex];
            float along = Vector2.Dot(m_position - from, m_dir);
            float length = Vector2.Dot(to - from, m_dir);
            float overshoot = 0.0f;
            if (m_speed >= 0.0f && along >= length)
            {
                overshoot = along - length;
            }
            else if (m_speed < 0.0f && along <= 0.0f)
            {
                overshoot = along;
            }
            else
            {
                ClampToBox();
                return true;
            }

            m_position -= m_dir * overshoot;
            OnReachEnd();
            if (m_biDir)
            {
                m_targetIndex = 1 - m_targetIndex;
            }
            else
            {
                m_position = m_initialPosition;
                m_targetIndex = m_initialTargetIndex;
            }
            ComputeDir();
            ClampToBox();
            return true;
        }

        private void ClampToBox()
        {
            m_position = Vector2.Clamp(m_position, m_minLimit, m_maxLimit);
        }

        public virtual void OnReachEnd()
        {
        }

        public virtual void SetPosition(Vector2 a_position)
        {
            m_position = a_position;
        }

        public virtual Vector2 GetPosition()
        {
            return m_position;
        }

        public void UpRepulse()
        {
            m_position.Y += 1.0f;
        }

        public void DownRepulse(bool a_notAnchor)
        {
            m_position.Y -= 1.0f;
        }

        public void LeftRepulse()
        {
            m_position.X += 1.0f;
        }

        public void RightRepulse()
        {
            m_position.X -= 1.0f;
        }

        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public float Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        public Vector2 Dir
        {
            get { return m_dir; }
        }

        public Vector2 Limit1
        {
            get { return m_limit1; }
        }

        public Vector2 Limit2
        {
            get { return m_limit2; }
        }

        public Vector2[] Targets
        {
            get { return m_targets; }
        }

        public Vector2 MinLimit
        {
            get { return m_minLimit; }
            set { m_minLimit = value; }
        }

        public Vector2 MaxLimit
        {
            get { return m_maxLimit; }
            set { m_maxLimit = value; }
        }
    }
}
