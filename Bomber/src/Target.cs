/*
 * A level target that is hidden when damaged and, on contact, passes the hit to the colliding
 * object and reports itself to its target manager. Over its normal sprite it draws a fixed marker
 * and a second marker whose scale pulses between 1 and 0.2. FatMustache adds a reward notification
 * to each contact.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using PlatformBase;
using BomberDataTypes;

namespace Bomber
{
	public class Target : OutlineCollisionActor
	{
		private TargetManager m_targetManager;
        private Texture2D target01Tex;
        private Texture2D target02Tex;
        private Base.AnimationFloat targetScaleAnim;

		public Target(ContentManager content, string pictureName, string collisionName, PlatformBase.ClusterSet clusterSet, TargetManager a_targetManager)
			: base(content, pictureName, collisionName, clusterSet)
		{
			m_targetManager = a_targetManager;
            target01Tex = content.Load<Texture2D>("textures/sprites/target/target01");
            target02Tex = content.Load<Texture2D>("textures/sprites/target/target02");
            // Animates from 1 to 0.2 over 1000 of the milliseconds fed in by Update, then back
            // again in ping-pong mode.
            targetScaleAnim = new Base.AnimationFloat(1f, 0.2f, 1000);
            targetScaleAnim.InterpolationType = Base.Animation.Interpolation.Linear;
            targetScaleAnim.PlayingMode = Base.Animation.PlayMode.PingPong;
            targetScaleAnim.Play();
		}

		public override void Damage(Texture2D a_tex, Color[] a_impactTextureData, Point a_position)
		{
			// Damage only hides the target, which also stops Draw from adding the markers.
			Visible = false;
		}

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
		{
			// The collider handles the hit before the manager hears of it, and contact always
			// reports itself as handled.
			a_collider.HandleHit(this);
			m_targetManager.OnTargetContact(this);
			return true;
		}

		public override bool Update(GameTime gameTime)
		{
			base.Update(gameTime);
            targetScaleAnim.update(gameTime.ElapsedGameTime.Milliseconds);
			return true;
		}

		public override void Draw(SpriteBatch spriteBatch, Base.DisplayWindow a_displayWindow)
		{
			// The base draws before the visibility check.
			base.Draw(spriteBatch, a_displayWindow);
			if (!Visible)
				return;

			// The centre of target01 is the origin for both markers.
			Vector2 target01texOrigin = new Vector2(target01Tex.Width*0.5f, target01Tex.Height*0.5f);
            Rectangle destination;
            a_displayWindow.TransformSpriteRectangle(OffsetedSpriteRectangle, out destination, false);

            Vector2 position = new Vector2(destination.X + destination.Width * 0.5f, destination.Y + destination.Height * 0.5f);
            // Scale is screen width over world width, times the animation value. A 64-wide
            // rectangle shown 128 wide, with the animation at 0.5, gives 2*0.5 = 1. The first
            // marker always draws at scale 1.
            Vector2 spriteTex2DRatio = ((float)destination.Width/OffsetedSpriteRectangle.Width)*new Vector2(targetScaleAnim.GetCurrentValue(), targetScaleAnim.GetCurrentValue());
            spriteBatch.Draw(target01Tex, position, null, Color.White, 0, target01texOrigin, new Vector2(1f,1f), SpriteEffects.None, 0f);
            spriteBatch.Draw(target02Tex, position, null, Color.White, 0, target01texOrigin, spriteTex2DRatio, SpriteEffects.None, 0f);
		}

		public TargetManager CurrentTargetManager
		{
			set { m_targetManager = value; }
			get { return m_targetManager; }
		}
    }

    public class FatMustache : Target
    {
        public FatMustache(ContentManager content, string pictureName, string collisionName, PlatformBase.ClusterSet clusterSet, TargetManager a_targetManager)
            : base(content, pictureName, collisionName, clusterSet, a_targetManager)
        {
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            // Base contact handling runs first, then the mustache reward.
            base.HandleContact(a_collider, ref collisionStruct);
            BomberSingleton.RewardsManager.MustacheTrimed();
            return true;
        }
    }
}
