/*
 * A collidable rock actor that can be built either from asset names or from textures that are
 * already loaded. Its Draw and Damage overrides are empty, so its own Draw renders nothing and
 * impacts leave it unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using Base;

namespace Bomber
{
    public class Rock : OutlineCollisionActor
    {
        public Rock(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet)
            :
            base(content, pictureName, collisionName, clusterSet)
        {

        }

        public Rock(ContentManager content, Texture2D a_pictureTex, Texture2D a_collisionTex, ClusterSet clusterSet)
            : base(content, a_pictureTex, a_collisionTex, clusterSet)
        {

        }

        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {

        }

        public override void Damage(Texture2D a_tex, Color[] a_impactTextureData, Point a_position)
        {
        }
    }
}
