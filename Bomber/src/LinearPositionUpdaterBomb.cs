/*
 * Moves a bomb along a straight path and, when the end of the path is reached, tells the bomb's
 * current bomb manager to end that bomb's drop.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Base;
using BomberDataTypes;
using BaseDataTypes;
using PlatformBase;


namespace Bomber
{
    public class LinearPositionUpdaterBomb : LinearPositionUpdater
    {
        protected Bomb m_bomb;

        public LinearPositionUpdaterBomb(LinearPositionUpdaterBombParams a_params, Bomb a_bomb)
            : base(a_params, true)
        {
            m_bomb = a_bomb;
        }

        public override void OnReachEnd()
        {
            m_bomb.CurrentBombManager.EndDrop(m_bomb);
        }
    }
}
