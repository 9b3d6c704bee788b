/*
 * Tests the moving Collider against one Collidable pixel by pixel. Each Update clears the stored
 * CollisionStruct, then checks the collider's border rows against the collidable's collision
 * texture in the order right, left, up, down. Each hit overwrites the struct, so the last side hit
 * wins and down takes precedence. With ResolveOnlyDownCollision set, only the down row is checked.
 * When Repulse is on, a hit also asks the collider's position updater to push it back from that
 * side and marks the collider as colliding.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class RefinedCollisionUpdater : BaseCollisionUpdater
    {
        private bool m_repulse;
        private bool m_resolveOnlyDownCollision;


        public RefinedCollisionUpdater(Collidable a_collidable, Collider a_collider, bool a_repulse)
            : base(a_collidable, a_collider)
        {           
            m_repulse = a_repulse;
            m_resolveOnlyDownCollision = false;
        }

        override public bool Update(GameTime gameTime)
        {
            // Reads the collidable's position and texture afresh on every frame, so a moved
            // collidable is tested where it is now.
            Point test_point = CurrentCollidable.WorldPosition;
            Color[] collisionColorArray = CurrentCollidable.CollisionColorArray;
            int width = CurrentCollidable.CollisionTex.Width;
            int height = CurrentCollidable.CollisionTex.Height;

            // reset current collision
            CollisionStruct newStruct = new CollisionStruct();
            // Resetting leaves Collide false unless one of the row tests reports a hit.
            newStruct.Reset();
            CurrentCollisionStruct = newStruct;
                   

            Collide(test_point, collisionColorArray, width, height);

            return CurrentCollisionStruct.Collide;
        }

        public bool Repulse
        {
            get
            {
                return m_repulse;
            }
        }

        public bool ResolveOnlyDownCollision
        {
            get 
            {
                return m_resolveOnlyDownCollision;
            }
            set
            {
                m_resolveOnlyDownCollision = value;
            }
        }

        private void Collide(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height)
        {
            // Shared by the four tests. On a hit it holds the matching pixel color, since the scan
            // stops right after reading that pixel.
            Color collisionColor = new Color();
            if (!ResolveOnlyDownCollision)
            {
                // Later tests still run after a hit, so with Repulse several sides can push the
                // collider in the same frame.
                if (HandleCollisionRowRight(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor))
                {
                    CollisionStruct newStruct = new CollisionStruct();
                    newStruct.Set(true, CurrentCollidable, ECollisionDirection.Right, collisionColor);
                    CurrentCollisionStruct = newStruct;
                }
                if (HandleCollisionRowLeft(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor))
                {
                    CollisionStruct newStruct = new CollisionStruct();
                    newStruct.Set(true, CurrentCollidable, ECollisionDirection.Left, collisionColor);
                    CurrentCollisionStruct = newStruct;
                }
                if (HandleCollisionRowUp(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor))
                {
                    CollisionStruct newStruct = new CollisionStruct();
                    newStruct.Set(true, CurrentCollidable, ECollisionDirection.Up, collisionColor);
                    CurrentCollisionStruct = newStruct;
                }
            }
            if (HandleCollisionRowDown(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, ref collisionColor))
            {
                CollisionStruct newStruct = new CollisionStruct();
                newStruct.Set(true, CurrentCollidable, ECollisionDirection.Down, collisionColor);
                CurrentCollisionStruct = newStruct;
            }
        }

        public bool HandleCollisionRowUp(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor)
        {
            // on regarde s'il y a collision en haut
            bool rowCollide = TestCollisionRow(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, CurrentCollider.RowUp, ref collisionColor);
            if (rowCollide)
            {
                // Without Repulse a hit is only reported; the collider is neither moved nor
                // flagged.
                if (Repulse)
                {
                    CurrentCollider.PositionUpdater.UpRepulse();
                    CurrentCollider.IsColliding = true;
                }
            }

            return rowCollide;
        }

        public bool HandleCollisionRowRight(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor)
        {
            // on regarde s'il y a collision à droite
            bool rowCollide = TestCollisionRow(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, CurrentCollider.RowRight, ref collisionColor);
            if (rowCollide)
            {
                // il y a collision a droite
                if (Repulse)
                {
                    CurrentCollider.PositionUpdater.RightRepulse();
                    CurrentCollider.IsColliding = true;
                }
            }

            return rowCollide;
        }

        public bool HandleCollisionRowLeft(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor)
        {
            // on regarde s'il y a collision à gauche
            bool rowCollide = TestCollisionRow(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, CurrentCollider.RowLeft, ref collisionColor);
            if (rowCollide)
            {
                if (Repulse)
                {
                    CurrentCollider.PositionUpdater.LeftRepulse();
                    CurrentCollider.IsColliding = true;
                }
            }

            return rowCollide;
        }

        public bool HandleCollisionRowDown(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, ref Color collisionColor)
        {
            // on regarde s'il y a collision en bas
            bool rowCollide = TestCollisionRow(a_collidableWorldPosition, a_collidableCollisionColorArray, width, height, CurrentCollider.RowDown, ref collisionColor);
            if (rowCollide)
            {
                if (Repulse)
                {
                    // Passes whether the touched pixel is a color other than AnchorColor.
                    CurrentCollider.PositionUpdater.DownRepulse(collisionColor != Collidable.AnchorColor);
                    CurrentCollider.IsColliding = true;
                }
            }

            return rowCollide;
        }

        /// <summary>
        /// Turns each border offset into world coordinates by adding the collider's world position.
        /// Points outside the collidable's rectangle are skipped, using inclusive lower and
        /// exclusive upper bounds; the rest are read from its row-major color array. The scan stops
        /// at the first normal, hit or anchor collision color. For example, a collider at (100,50)
        /// with RowDown offset (3,20) gives world (103,70). A collidable at (90,60), 40 wide and 30
        /// high, then gives near (13,10) and index 10 * 40 + 13 = 413.
        /// </summary>
        public bool TestCollisionRow(Point a_collidableWorldPosition, Color[] a_collidableCollisionColorArray, int width, int height, Point[] a_rowPixelList, ref Color collisionColor)
        {
            bool colorRowCollide = false;

            // colorRow: ligne de couleurs pixelliques relative ds la texture de collision du Collider
            foreach (Point colorRow in a_rowPixelList)
            {
                // world = position mondiale relative ds la texture de collision du Collider 
                Point world = new Point(CurrentCollider.WorldPosition.X + colorRow.X, CurrentCollider.WorldPosition.Y + colorRow.Y);

                // on regarde si world est dans la texture du collidable
                if (world.X >= a_collidableWorldPosition.X &&
                    world.X < a_collidableWorldPosition.X + width &&
                    world.Y >= a_collidableWorldPosition.Y &&
                    world.Y < a_collidableWorldPosition.Y + height)
                {
                    // on repositionne les coordonnées monde à la position near
                    Point near = new Point(world.X - a_collidableWorldPosition.X, world.Y - a_collidableWorldPosition.Y);

                    // on recupere la couleur de collision
                    collisionColor = a_collidableCollisionColorArray[near.Y * width + near.X];

                    // on regarde alors si la couleur correspond à une collision
                    if (collisionColor == Collidable.NormalCollisionColor ||
                        collisionColor == Collidable.HitCollisionColor ||
                        collisionColor == Collidable.AnchorColor)
                    {
                        colorRowCollide = true;
                        break;
                    }
                }
            }

            // Also false when no border point falls inside the collidable, and in that case
            // collisionColor is left unchanged.
            return colorRowCollide;
        }
    }
}
