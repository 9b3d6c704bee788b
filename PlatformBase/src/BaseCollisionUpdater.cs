/*
 * Pairs one static Collidable with the moving Collider tested against it, and holds the
 * CollisionStruct that describes the latest result. The default Update runs no test and leaves the
 * struct alone. Subclasses such as RefinedCollisionUpdater override Update and replace the struct
 * through CurrentCollisionStruct.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// Classe de base des mises à jour de collision
    /// </summary>
    public class BaseCollisionUpdater : ICollisionUpdater, IUpdatable
    {
        private Collidable m_collidable;
        private Collider m_collider;
        private CollisionStruct m_collisionStruct;

        public BaseCollisionUpdater(Collidable a_collidable, Collider a_collider)
        {
            m_collidable = a_collidable;
            m_collider = a_collider;

            m_collisionStruct = new CollisionStruct();        
        }

        virtual public CollisionStruct GetCollisionStruct()
        {
            return m_collisionStruct;
        }

        /// <summary>
        /// Hands out the stored struct through an out parameter. It reads the field directly, so an
        /// override of GetCollisionStruct does not change what this returns.
        /// </summary>
        public void GrabCollisionStruct(out CollisionStruct a_collisionStruct)
        {
            a_collisionStruct = m_collisionStruct;
        }

        /// <summary>
        /// Does nothing by default; the stored struct is replaced through the
        /// CurrentCollisionStruct setter instead.
        /// </summary>
        virtual public void SetCollisionStruct(CollisionStruct a_collisionStruct)
        { }

        /// <summary>
        /// Default with no collision test, so the result is always false.
        /// </summary>
        virtual public bool Update(GameTime gameTime)
        {
            return false;
        }

        public Collidable CurrentCollidable
        {
            get
            {
                return m_collidable;
            }
            set
            {
                m_collidable = value;
            }
        }

        public Collider CurrentCollider
        {
            get
            {
                return m_collider;
            }
            set
            {
                m_collider = value;
            }
        }

        public CollisionStruct CurrentCollisionStruct
        {
            get
            {
                return m_collisionStruct;
            }
            set
            {
                m_collisionStruct = value;
            }
        }
    }
}
