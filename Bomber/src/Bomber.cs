/*
 * Models the player's plane as an explosive collider that drops bombs through an attached
 * BombManager, tracks bomb and fuel stock, and switches between flying, crashed and flying-away
 * states. The constructor copies counts and timings from BomberParams. CurrentBombManager must be
 * set before DropBomb, SpawnExplosion, or an Update with a negative drop delay uses it. Update
 * runs each frame to re-arm dropping after a delay and, once HandleSuccess has been called, to
 * fade the plane out and set GameStatus to Success. HandleHit ends the run on a crash by hiding
 * the plane, notifying the Flopwards manager and pausing time.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using System;
using System.Collections.Generic;
using BomberDataTypes;
using BaseDataTypes;


namespace Bomber
{

    /// <summary>
    /// our bomber defined as an ExplosiveCollider
    /// </summary>
    public class Bomber : ExplosiveCollider
    {
        private BomberParams m_bomberParams;
        private float m_horizontalSpeed;
        private EGameStatus m_gameStatus;
        private EBomberCompletion m_completion;
        // NbBombs remainning
        private int m_nbBombs;
        // init NbBombs
        private int m_bombPar;
        // Fuel remainning
        private float m_fuel;
        // init Fuel
        private float m_fuelPar;
        // amount of fuel burnt by each bomb dropping
        private float m_fuelByImpulse;
        // visual effet when bomber is punched by other ExplosiveColliders
        private Movable m_hitFx;
        private Vector2 m_hitFXOffset = new Vector2(-5, -11);
        BombManager m_bombManager;
        bool m_canDrop;
        /// <summary>
        /// Milliseconds accumulated since the last drop; reset to zero each time dropping is
        /// re-armed.
        /// </summary>
        float m_timeAccumulator;
        /// <summary>
        /// Drop delay rule: zero or positive is a cooldown in milliseconds, negative caps the
        /// number of living bombs (see Update).
        /// </summary>
        float m_dropDeltaTime;
        BombParams m_bombParams;
        bool m_gasButtonNeutralized;
        bool m_isGhost;
        /// <summary>
        /// Milliseconds left in the fly-away fade; counts down from m_initialGhostCounterMs after
        /// HandleSuccess.
        /// </summary>
        double m_ghostCounterMs;
        double m_initialGhostCounterMs = 1500d;

        #region Initialization

        public Bomber(ContentManager content, BomberParams a_params)
            :
        base(content, a_params.TexName, a_params.ColTexName, a_params.ImpactName)
        {
            // default control parameters
            m_horizontalSpeed = 3.8f;

            m_gameStatus = EGameStatus.Running;
            m_completion = EBomberCompletion.Default;

            m_nbBombs = 0;
            m_canDrop = true;
            m_timeAccumulator = 0;

            m_dropDeltaTime = a_params.DropDeltaTime;
            m_bombParams = a_params.MyBombParams;

            m_bomberParams = a_params;

            m_fuelPar = a_params.FuelPar;
            m_fuel = a_params.Fuel;
            m_fuelByImpulse = a_params.FuelByImpulse;
            m_bombPar = a_params.BombPar;
            m_nbBombs = a_params.NbBombs;
        }

              
        #endregion // Initialization

        #region Load & Unload

        public void LoadContent(ContentManager a_content, ref List<object> a_contentList)
        {
            // Builds a throwaway bomb with a null owner, adds it to the caller's list and lets it
            // load its own content into the same list.
            Bomb temp = new Bomb(a_content, m_bombParams, null, false);
            a_contentList.Add(temp);
            temp.LoadContent(a_content, ref a_contentList);

            BomberExplosionTextureUpdater explosionTextureUpdater = new BomberExplosionTextureUpdater(a_content,  m_bomberParams.ExplosionTexNameList, m_bomberParams.FrameLengthMs,m_bomberParams.NbFrames,null,null);
            a_contentList.Add(explosionTextureUpdater);
        }



        #endregion // Load & Unload


        #region Update and Draw

        /// <summary>
        /// Changes the texture orientation.
        /// </summary>
        public void SwitchTextureSense()
        {
            // TextureUpdater must be a SwitchTextureUpdater such as BomberTextureUpdater; for any
            // other type the as cast gives null and the Switch call throws.
            SwitchTextureUpdater updater = TextureUpdater as SwitchTextureUpdater;
            updater.Switch();
        }
        /// <summary>
        /// Bombing sub task
        /// </summary>
        public void DropBomb()
        {
            // CanDrop is also false while ghosting, so no bomb leaves once the plane is flying
            // away.
            if ((NbBombs > 0) && (CanDrop))
            {
                CurrentBombManager.DropBomb(m_bombParams);
                NbBombs--;
                // Disarms dropping until Update re-arms it according to m_dropDeltaTime.
                CanDrop = false;
            }

        }

        public void HandleSuccess()
        {
            // Ghost mode makes HandleHit ignore collisions and CanDrop report false; Update then
            // fades the plane over 1500 ms and reports Success.
            IsGhost = true;
            m_ghostCounterMs = m_initialGhostCounterMs;
        }

        /// <summary>
        /// Called when the bomber has been hit.
        /// </summary>
        /// <param name="collidable">The collidable instance.</param>
        public override bool HandleHit(Collidable a_collidable)
        {
            // A ghost plane is immune, and returning false tells the caller no hit was taken.
            if (IsGhost)
                return false;
            
            base.HandleHit(a_collidable);
            // Hiding the plane also makes TargetManager ignore later target contacts.
            Visible = false;

            BomberSingleton.FlopwardsManager.BomberCrashed();

            Base.Time.Pause();
            return true;
        }

        public override void SpawnExplosion()
        {
            BomberAudio.Instance.PlaySoundEffect((int)ESoundEffect.crashStartSndEff);
            CurrentBombManager.BeginGraphicalExplosion(this);
        }

        /// <summary>
        /// the way the Bomber's explosion looks.
        /// </summary>
        /// <see cref="ExplosiveCollider.SpawnExplosion"/>
        public override Movable CreateExplosionMovable(ContentManager a_content)
        {
            Movable explosion = new Movable(a_content, "textures/sprites/explosions/explo_plane01");
            // The updater gets both the explosion sprite and this bomber, unlike the copy built in
            // LoadContent, which gets null for both.
            BomberExplosionTextureUpdater explosionTextureUpdater =
                new BomberExplosionTextureUpdater(a_content, m_bomberParams.ExplosionTexNameList, m_bomberParams.FrameLengthMs, m_bomberParams.NbFrames, explosion, this);
            Vector2 offset = Vector2.Zero;
            TweakExplosion(explosion, explosionTextureUpdater, offset);
            return explosion;
        }


        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (IsGhost)
            {
                m_ghostCounterMs -= gameTime.ElapsedGameTime.TotalMilliseconds;
                if (m_ghostCounterMs <= 0)
                {
                    // GameStatus becomes Success once the 1500 ms have elapsed, and the check
                    // repeats on every later frame while still ghosting.
                    GameStatus = EGameStatus.Success;
                }
                // The tint fades linearly with the remaining time; for example, 750 ms left gives
                // u = 0.5 for every channel, including alpha.
                float u = (float)(m_ghostCounterMs / m_initialGhostCounterMs);
                TintColor = new Color(u, u, u, u);
            }
            if (!CanDrop)
            {
                float elapsedTimeMs = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                m_timeAccumulator += elapsedTimeMs;

                // Positive delay example: with 250, dropping re-arms on the first frame where more
                // than 250 ms have accumulated since the drop.
                if (m_dropDeltaTime >= 0)
                {
                    if (m_timeAccumulator > m_dropDeltaTime)
                    {
                        CanDrop = true;
                        m_timeAccumulator = 0;
                    }
                }
                else // m_dropDeltaTime < 0
                {
                    // Negative delay example: with -3, dropping re-arms once more than 100 ms have
                    // passed and fewer than 3 of the manager's bombs are still alive.
                    if ((m_timeAccumulator > 100) && (CurrentBombManager.LivingBombs.Count < -m_dropDeltaTime))
                    {
                        CanDrop = true;
                        m_timeAccumulator = 0;
                    }
                }
            }
 
            return true;
        }


        #endregion // Update and Draw


        #region Accessors

        public BomberParams BomberParameters
        {
            get { return m_bomberParams; }
            set { m_bomberParams = value; }
        }

        public float HorizontalSpeed
        {
            get { return m_horizontalSpeed; }
            set { m_horizontalSpeed = value; }
        }

        public EGameStatus GameStatus
        {
            get { return m_gameStatus; }
            set { m_gameStatus = value; }
        }

        public EBomberCompletion Completion
        {
            get { return m_completion; }
            set { m_completion = value; }
        }

        public int NbBombs
        {
            get { return m_nbBombs; }
            set { m_nbBombs = value; }
        }
        
		public int BombPar
		{
            get { return m_bombPar; }
            set { m_bombPar = value; }
        }

        public float Fuel
        {
            get { return m_fuel; }
            set { m_fuel = value; }
        }

        public float FuelPar
        {
            get { return m_fuelPar; }
            set { m_fuelPar = value; }
        }

        public float FuelByImpulse
        {
            get { return m_fuelByImpulse; }
            set { m_fuelByImpulse = value; }
        }


        /// <summary>
        /// Current effect when Bomber is hit
        /// </summary>
        public Movable CurrentHitFx
        {
            get { return m_hitFx;}
            set { m_hitFx = value; }
        }

        /// <summary>
        /// Weapon management.
        /// </summary>
        public BombManager CurrentBombManager
        {
            get { return m_bombManager; }
            set { m_bombManager = value; }
        }

        /// <summary>
        /// True if the bomber can drop new bombs.
        /// </summary>
        /// <remarks>
        /// This property is used to prevent from dropping too fast or dropping bombs at a too close distance.
        /// </remarks>
        public bool CanDrop
        {
            // Ghost state overrides the stored flag without changing it, so m_canDrop takes effect
            // again if IsGhost is cleared.
            get { return (!IsGhost) && (m_canDrop); }
            set { m_canDrop = value; }
        }

        public bool GasButtonNeutralized
        {
            get { return m_gasButtonNeutralized; }
            set { m_gasButtonNeutralized = value;
                // The cut-gas sound plays on every assignment of true, even if the flag was
                // already set.
                if (value)
                {
                    BomberAudio.Instance.PlaySoundEffect((int)ESoundEffect.cutGas);
                }
            }
        }


        /// <summary>
        /// True if the bomber is flying away, through the ceiling 
        /// </summary>
        public bool IsGhost
        {
            get { return m_isGhost; }
            set { m_isGhost = value; }
        }
	
        #endregion

    }
}
