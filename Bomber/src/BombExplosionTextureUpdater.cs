/*
 * Ends an explosion effect when its animation loops: when the linear texture animation wraps
 * around, OnLoop asks the bomb manager to remove from the level the effect this updater was built
 * for.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using PlatformBase;
using BomberDataTypes;
#endregion

namespace Bomber
{
	public class BombExplosionTextureUpdater : LinearTextureUpdater
	{
		private Base.Drawable m_fx;
		private BombManager m_bombManager;

		public BombExplosionTextureUpdater(ContentManager content, string[] a_texNameList, int a_frameLengthMs, uint a_nbFrames, Base.Drawable a_fx, BombManager a_bombManager)
			: base(content, a_texNameList, a_frameLengthMs, a_nbFrames)
		{
			m_fx = a_fx;
			m_bombManager = a_bombManager;
		}

		public override void OnLoop()
		{
			m_bombManager.EndGraphicalExplosion(m_fx);
		}
	}
}
