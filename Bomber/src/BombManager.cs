/*
 * Spawns bombs from the bomber and keeps the list of bombs in flight. Each dropped bomb is added
 * to the level's colliders and to the living list, and EndDrop takes it out of both. It also adds
 * explosion effects to the level's nearest dynamic objects and removes them again. An explosion's
 * texture updater calls EndGraphicalExplosion when its animation loops.
 */
#region Using Statements
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using PlatformBase;
using PlatformBaseDataTypes;
using BomberDataTypes;
#endregion

namespace Bomber
{
    public class BombManager
    {
        private ContentManager m_content;
        private Level m_level;
        private Bomber m_bomber;
        private List<Bomb> m_livingBombs;

        public BombManager(ContentManager a_content, Level a_level, Bomber a_bomber)
        {
            m_content = a_content;
            m_level = a_level;
            m_bomber = a_bomber;
            m_livingBombs = new List<Bomb>();
            // The constructor registers this manager on the bomber it is given, so the bomber can
            // reach it.
            m_bomber.CurrentBombManager = this;
        }

        public void DropBomb(BomberDataTypes.BombParams a_bombParams)
        {
            BomberSingleton.RewardsManager.BombDropped();

            // Each of the three bomber updaters is a linear one.
            LinearPositionUpdater bomberPU = CurrentBomber.PositionUpdater as LinearPositionUpdater;
            // Signed horizontal speed, negative while the bomber moves left; that sign alone
            // decides whether the bomb spawns on the left.
            float bomberHSpeed = bomberPU.Speed * bomberPU.Dir.X;
            bool spawnOnLeft = (bomberHSpeed < 0.0f);
            Bomb bomb = new Bomb(CurrentContent, a_bombParams, this, spawnOnLeft);

            // Centres the bomb under the bomber: bomber X plus half the bomber width minus half
            // the bomb width. The halving is integer division, so a 101-wide bomber contributes
            // 50.
            float bombSpawnWorldX = CurrentBomber.WorldPosition.X + CurrentBomber.PictureTex.Width / 2 - bomb.PictureTex.Width / 2;
            float bombSpawnWorldY = CurrentBomber.WorldPosition.Y + CurrentBomber.PictureTex.Height / 2;

            // The bomb inherits a share of the bomber's horizontal speed. Each of the bomber's
            // limits is mirrored across the other, so limits 0 and 800 become -800 and 1600.
            LinearPositionUpdaterVPhysicsParams bombPUParams = new LinearPositionUpdaterVPhysicsParams(new Vector2(bombSpawnWorldX, bombSpawnWorldY), a_bombParams.BomberHSpeedRatio*bomberHSpeed,
                2 * bomberPU.Limit1 - bomberPU.Limit2, 2 * bomberPU.Limit2 - bomberPU.Limit1, false, 1.0f, a_bombParams.Gravity, 1000f, 15f,0,0, false, 0f);
            
            LinearPositionUpdaterVPhysics bombPU = new LinearPositionUpdaterVPhysics(bombPUParams);
            bomb.PositionUpdater = bombPU;

            // A bomb lives both as a level collider and in the living list; EndDrop undoes both.
            CurrentLevel.AddCollider(bomb);
            m_livingBombs.Add(bomb);

            BomberAudio.Instance.PlaySoundEffect((int)a_bombParams.DropSound);
        }

        public void EndDrop(Bomb a_bomb)
        {
            CurrentLevel.RemoveCollider(a_bomb);
            m_livingBombs.Remove(a_bomb);
        }

        public void BeginGraphicalExplosion(PlatformBase.ExplosiveCollider a_explosiveCollider)
        {
            PlatformBase.Movable fx = a_explosiveCollider.CreateExplosionMovable(CurrentContent);
            BeginGraphicalExplosion(fx);
        }

        public void BeginGraphicalExplosion(Base.Drawable a_fx)
        {
            CurrentLevel.AddNearestDynamicObject(a_fx);
        }

        public void EndGraphicalExplosion(Base.Drawable a_fx)
        {
            CurrentLevel.RemoveNearestDynamicObject(a_fx);
        }

        public ContentManager CurrentContent
        {
            set { m_content = value; }
            get { return m_content; }
        }

        public Level CurrentLevel
        {
            set { m_level = value; }
            get { return m_level; }
        }

        public Bomber CurrentBomber
        {
            set { m_bomber = value; }
            get { return m_bomber; }
        }

        public List<Bomb> LivingBombs
        {
            get { return m_livingBombs; }
        }
    }
}
