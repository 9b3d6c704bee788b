using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    /// <summary>
    /// Side of the collider where a contact happened.
    /// </summary>
    public enum ECollisionDirection
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// One contact: whether there is one, with which collidable, on which side and on which
    /// collision colour. It is its own comparer, for the collider's list of contacts.
    /// </summary>
    public struct CollisionStruct : IComparer<CollisionStruct>
    {
        public static Vector2 DefaultGravity = new Vector2(0.0f, 9.81f);

        private bool m_collide;
        private Collidable m_collidable;
        private ECollisionDirection m_direction;
        private Color m_collisionColor;

        public void Reset()
        {
            m_collide = false;
            m_collidable = null;
            m_direction = ECollisionDirection.Down;
            m_collisionColor = Color.Transparent;
        }

        public void Set(bool a_collide, Collidable a_collidable, ECollisionDirection a_direction, Color a_collisionColor)
        {
            m_collide = a_collide;
            m_collidable = a_collidable;
            m_direction = a_direction;
            m_collisionColor = a_collisionColor;
        }

        /// <summary>
        /// Orders by direction, colour, then collidable; 0 means the same contact.
        /// </summary>
        public int Compare(CollisionStruct x, CollisionStruct y)
        {
            if (x.m_direction != y.m_direction)
            {
                return x.m_direction.CompareTo(y.m_direction);
            }
            if (x.m_collisionColor != y.m_collisionColor)
            {
                return x.m_collisionColor.PackedValue.CompareTo(y.m_collisionColor.PackedValue);
            }
            return RuntimeHelpers.GetHashCode(x.m_collidable).CompareTo(RuntimeHelpers.GetHashCode(y.m_collidable));
        }

        public bool Collide
        {
            get { return m_collide; }
        }

        public Collidable CurrentCollidable
        {
            get { return m_collidable; }
        }

        public ECollisionDirection Direction
        {
            get { return m_direction; }
        }

        public Color CollisionColor
        {
            get { return m_collisionColor; }
        }
    }
}
