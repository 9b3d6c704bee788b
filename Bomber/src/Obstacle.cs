/*
 * A collidable obstacle actor built from a picture and a collision outline; its Damage override is
 * empty, so impacts leave it unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using  PlatformBase;
using Base;

namespace Bomber
{
    public class Obstacle : OutlineCollisionActor
    {
        public Obstacle(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet)
            : base(content, pictureName, collisionName, clusterSet)
        {

        }

        public override void Damage(Texture2D a_tex, Color[] a_impactTextureData, Point a_position)
        {
        }
    }
}
