/*
 * A falling bomb that hands its life cycle to a BombManager. Each Update ends its drop once its
 * position leaves the virtual screen rectangle, and a hit ends the drop if it has not exploded
 * yet. Exploding plays its sound and asks the manager to begin the graphical explosion.
 * CreateExplosionMovable then builds an animated explosion sprite from the bomb's parameters.
 * LoadContent builds a texture updater with no movable or manager and appends it to the caller's
 * content list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Base;
using PlatformBase;
using BomberDataTypes;


namespace Bomber
{
    public class Bomb : ExplosiveCollider
    {
		public Bomb(ContentManager content, BombParams a_params, BombManager a_bombManager, bool a_flipHBomb)
            : base(content,
				   a_params.TexName,
				   a_params.ColTexName,
				   a_params.ImpactName)
		{
			m_bombManager = a_bombManager;
			m_explosionSound = a_params.ExplosionSound;
			m_bombParams = a_params;
			if (a_flipHBomb)
			{
				// Only the sprite is mirrored; the collision texture and parameters are the same
				// for both directions.
				CurrentSpriteEffects = SpriteEffects.FlipHorizontally;
			}
		}

		public void LoadContent(ContentManager a_content, ref List<object> a_contentList)
		{
			BombExplosionTextureUpdater textureUpdater = new BombExplosionTextureUpdater(a_content,
				m_bombParams.ExplosionTexNameList,
				m_bombParams.FrameLengthMs,
				m_bombParams.NbFrames,
				null,
				null);
			a_contentList.Add(textureUpdater);
		}

        public override bool Update(GameTime gameTime)
        {
			// EndDrop is called on every Update while the bomb stays outside, and the base update
			// still runs afterwards.
			if (!ms_livingRectangle.Contains(WorldPosition))
			{
				m_bombManager.EndDrop(this);
			}

			return base.Update(gameTime);
        }
		
        public override bool HandleHit(Collidable a_collidable)
        {
			// The guard keeps a hit after the explosion from ending the drop a second time;
			// base.HandleHit always runs and its result is ignored, so this always reports true.
			if (!HasExplosed)
			{
				m_bombManager.EndDrop(this);
			}
			base.HandleHit(a_collidable);
			return true;
		}

		public override void SpawnExplosion()
		{
			BomberAudio.Instance.PlaySoundEffect((int)m_explosionSound);

			// ask to spawn exlposion to bomb manager
			m_bombManager.BeginGraphicalExplosion(this);
		}

		public override Movable CreateExplosionMovable(ContentManager a_content)
		{
			// create movable
			Movable explosionMovable = new Movable(a_content,
				m_bombParams.ExplosionTexNameList[0]);

			// create graphical explosion updater
			BombExplosionTextureUpdater textureUpdater = new BombExplosionTextureUpdater(a_content,
				m_bombParams.ExplosionTexNameList,
				m_bombParams.FrameLengthMs,
				m_bombParams.NbFrames,
				explosionMovable,
				CurrentBombManager);

			// tweak explosion to fit "art" constraints, and also teach graphical updater
			Vector2 explosionOffsetFromCenter = new Vector2(0.0f, -10.0f);
			// The offset of (0, -10) is applied relative to the bomb centre, and the updater is
			// passed to TweakExplosion with the sprite.
			TweakExplosion(explosionMovable, textureUpdater, explosionOffsetFromCenter);

			return explosionMovable;
		}
		/// <summary>
		/// Static, so every bomb shares one bounds rectangle spanning (0,0) to the virtual
		/// resolution.
		/// </summary>
		private static Rectangle ms_livingRectangle = new Rectangle(0,0, Constants.ms_virtualResolutionWidth, Constants.ms_virtualResolutionHeight);
		private BombManager m_bombManager;
		private BomberSounds m_explosionSound;
		private BombParams m_bombParams;

		// offset variable (for collision debug)
		private const int mc_offsetX = 0;
		private const int mc_offsetY = 0;

		// accessors
		public BombManager CurrentBombManager
		{
			get
			{
				return m_bombManager;
			}

			// The manager set here receives later EndDrop and BeginGraphicalExplosion calls, and
			// it is handed to explosion updaters created afterwards.
			set
			{
				m_bombManager = value;
			}
		}
	}
}
