/*
 * Tests the current collider against the current collidable by walking the collider's outline
 * pixels, mapping each into the collidable's collision texture, and stopping at the first pixel
 * that lands on a collision colour. The result goes out through CurrentCollisionStruct, which is
 * reset at the start of every call, so a miss leaves an empty struct; the return value tells
 * whether a contact was found.
 */
using Microsoft.Xna.Framework;
using Base;

namespace PlatformBase
{
    /// <summary>
    /// A contact is a collider outline pixel, at the collider's world position, that lands on a
    /// collidable pixel in one of the three collision colours.
    /// </summary>
    public class OutlineCollisionUpdater : BaseCollisionUpdater
    {
        public OutlineCollisionUpdater(Collidable a_collidable)
            : base(a_collidable, null)
        {
        }

        /// <summary>
        /// The direction is the side of the collider the touching outline pixel lies on, taken
        /// from its centre.
        /// </summary>
        public override bool Update(GameTime gameTime)
        {
            CollisionStruct newStruct = new CollisionStruct();
            newStruct.Reset();
            CurrentCollisionStruct = newStruct;

            Collidable collidable = CurrentCollidable;
            Collider collider = CurrentCollider;
            Point collidablePosition = collidable.WorldPosition;
            Point colliderPosition = collider.WorldPosition;
            Color[] colorArray = collidable.CollisionColorArray;
            int width = collidable.CollisionTex.Width;
            int height = collidable.CollisionTex.Height;
            // Centre of the collider texture in pixel indices; a texture 16 pixels wide gives 7.5,
            // which lies between pixels 7 and 8.
            float centerX = (collider.CollisionTex.Width - 1) * 0.5f;
            float centerY = (collider.CollisionTex.Height - 1) * 0.5f;

            foreach (Point p in collider.OutlinePixelList)
            {
                int x = colliderPosition.X + p.X - collidablePosition.X;
                int y = colliderPosition.Y + p.Y - collidablePosition.Y;
                // Outline pixels outside the collidable's texture cannot touch it and are skipped,
                // which also keeps the array index in range.
                if (x < 0 || x >= width || y < 0 || y >= height)
                {
                    continue;
                }
                Color color = colorArray[y * width + x];
                if (color == Collidable.NormalCollisionColor ||
                    color == Collidable.HitCollisionColor ||
                    color == Collidable.AnchorColor)
                {
                    float dx = p.X - centerX;
                    float dy = p.Y - centerY;
                    ECollisionDirection direction;
                    // Ties go to the vertical sides: a pixel at dx 3, dy -3 counts as Up.
                    if (System.Math.Abs(dy) >= System.Math.Abs(dx))
                    {
                        direction = (dy >= 0) ? ECollisionDirection.Down : ECollisionDirection.Up;
                    }
                    else
                    {
                        direction = (dx >= 0) ? ECollisionDirection.Right : ECollisionDirection.Left;
                    }
                    newStruct.Set(true, collidable, direction, color);
                    CurrentCollisionStruct = newStruct;
                    // Only the first touching pixel, in OutlinePixelList order, decides the
                    // direction.
                    return true;
                }
            }
            return false;
        }
    }
}
