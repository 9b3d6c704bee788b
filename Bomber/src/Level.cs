/*
 * The playable level: a collidable landscape that owns the player's bomber, a bomb manager, a list
 * of colliders, and four layered lists of drawables, from farthest to nearest. The constructor
 * builds the cockpit frame, then a ClusterSet grid, and then hands that grid to the rock, targets,
 * hostages and obstacles so they can be found by position. Each frame Update refreshes the HUD
 * values, updates the layers from back to front, and then applies deferred removals.
 * HandleCollision tests the bomber and each collider against the landscape and against every
 * object in the grid cells they overlap. Draw paints the world layers; DrawNearest paints the
 * nearest objects, the cockpit frame and the HUD on top. The A and B input handlers push the
 * bomber up and drop bombs.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using PlatformBase;
using PlatformBaseDataTypes;
using BaseDataTypes;
using Base;
using BomberDataTypes;

namespace Bomber
{
    public class Level : Collidable, IUpdatable, IInputHandler
    {
        /// <summary>
        /// Size in pixels of one ClusterSet cell. The grid's column and row counts are derived from
        /// these.
        /// </summary>
        private const int            m_cClusterSetCellWidth = 10;
        private const int            m_cClusterSetCellHeight = 12;

        // Cockpit
	    public static Vector2        ms_nearestBackgroundTopPosition = new Vector2(  0f,  0f);
        /// <summary>
        /// Cockpit frame positions are static, so every Level places its frame in the same place.
        /// </summary>
        public static Vector2        ms_nearestBackgroundRightPosition = new Vector2(1120f, 90f);
        public static Vector2        ms_nearestBackgroundBottomPosition = new Vector2(  0f, 620f);
        public static Vector2        ms_nearestBackgroundLeftPosition = new Vector2(  0f, 90f);
        public static Vector2        ms_buttonGasPosition = new Vector2(  0f, 500f);
        public static Vector2        ms_buttonBombPosition = new Vector2(1163f, 500f);

        public static int            ms_invisibleGroundHeight = 670;

        /// <summary>
        /// HUD text anchors, used by DrawNearest at a text scale of 0.5.
        /// </summary>
        Vector2                     m_bombLeftPosition = new Vector2(545, 618);
        Vector2                     m_fuelLeftPosition = new Vector2(305, 618);
        Vector2                     m_rankStarLeftPosition = new Vector2(814, 618);
        Vector2                     m_totalScorePosition = new Vector2(930, 618);

        /// <summary>
        /// The two empty-supply warnings are drawn in the army font at m_messagesScale.
        /// </summary>
        Vector2                     m_noMoreBombsPosition = new Vector2(340, 360);
        Vector2                     m_noMoreFuelPosition = new Vector2(350, 310);

        SpriteFont                  m_hudFont;
        SpriteFont                  m_armyFont;

        float                       m_messagesScale = 1.5f;

        /// <summary>
        /// Copied from GamerProgression at the start of every Update and only read by DrawNearest.
        /// </summary>
        int                         m_rankStarLeft;
	    int                         m_totalScore=0;

        Texture2D                   m_backgroundTex;

        /// <summary>
        /// Read by ExtractTextureCollisionData, which fills m_collisionTextureData from it.
        /// </summary>
        Texture2D                   m_collisionTex;
        Color                       m_collisionColor;
        Color[]                     m_collisionTextureData;

        /// <summary>
        /// Spatial grid shared with every clusterized object the constructor creates.
        /// HandleCollision uses it to find the objects near a collider.
        /// </summary>
        ClusterSet                  m_clusterSet;

        Movable                     m_nearestBackgroundTop;
        Movable                     m_nearestBackgroundRight;
        Movable                     m_nearestBackgroundBottom;
        Movable                     m_nearestBackgroundLeft;

        List<Drawable>              m_nearestDynamicObjects;
        /// <summary>
        /// Removals are queued here and applied at the end of Update, so the nearest list never
        /// changes while it is being enumerated.
        /// </summary>
        List<Drawable>              m_nearestDynamicObjectToRemove;
        List<Drawable>              m_nearDynamicObjects;
        List<Drawable>              m_farDynamicObjects;
        List<Drawable>              m_farestDynamicObjects;

        Bomber                      m_bomber;
        BombManager                 m_bombManager;
        /// <summary>
        /// Collision participants besides the bomber. HandleCollision, Update and Draw visit them.
        /// </summary>
        List<Collider>              m_colliders;
        
        public Level (    GraphicsDevice           a_graphicsDevice, 
                            ContentManager           content,
                            SmartSpriteBatch            a_spriteBatch,
                            Texture2D                a_levelTex,
                            Texture2D                a_backgroundTex,
                            RenderTarget2D                a_landscapeTex, 
                            Texture2D                a_rockTex,
                            Bomber                   a_bomber,
                            LandscapeParams          a_landscapeParams,
                            LevelParams              a_levelParams,
                            SpriteFont               a_spriteFont)
            : base(content, a_landscapeTex, null)
        {
            m_bomber = a_bomber;
            m_bombManager = new BombManager(content, this, a_bomber);

            m_hudFont = a_spriteFont;
            m_armyFont = content.Load<SpriteFont>("armyFONT");
            m_colliders = new List<Collider>();

            m_collisionColor = Color.White;
            // TextureUpdater gets both the level texture and the landscape render target.
            TextureUpdater = new DamageTextureUpdater(a_graphicsDevice, content, a_spriteBatch, a_levelTex, a_backgroundTex, a_landscapeTex, a_rockTex);
            CreateCockpitParts(content);

            m_farestDynamicObjects = new List<Drawable>();
            m_farDynamicObjects = new List<Drawable>();
            m_nearDynamicObjects = new List<Drawable>();
            
            m_nearestDynamicObjects = new List<Drawable>();
            m_nearestDynamicObjectToRemove = new List<Drawable>();

            // The grid is sized from PictureTex with integer division. A 1280 x 720 picture gives
            // 128 columns and 60 rows of 10 x 12 cells, and a 1285-wide one still gives 128
            // columns. The grid must exist before the rock, targets, hostages and obstacles below,
            // because each of them receives it.
            m_clusterSet= new ClusterSet(m_cClusterSetCellWidth, m_cClusterSetCellHeight, (uint)PictureTex.Width/m_cClusterSetCellWidth, (uint)PictureTex.Height/m_cClusterSetCellHeight);

	        Rock    rock1 = new Rock(content, a_rockTex, null, m_clusterSet);        
            NearDynamicObjects.Add(rock1);

	        // The manager is not kept. The targets it adds are reached later only through the
	        // shared cluster set.
	        TargetManager   targetManager = new TargetManager(content, this, CurrentBomber, m_clusterSet);
            // Targets need the bomber as well as the grid, so CurrentBomber must be set first, as
            // it is above.
            targetManager.AddTargets(a_levelParams.TargetParamsList);

            AddHostages(content, a_levelParams.HostageParamsList);
            AddObstacles(content, a_levelParams.ObstacleParamsList);
        }

        /// <summary>
        /// Loads the four frame pieces and puts them at the static positions. Only DrawNearest
        /// draws them; Draw does not.
        /// </summary>
        public void CreateCockpitParts(ContentManager a_content)
        {
            m_nearestBackgroundTop = new Movable(a_content, a_content.Load<Texture2D>("textures/backgrounds/cockpit_top"));
            m_nearestBackgroundRight = new Movable(a_content, a_content.Load<Texture2D>("textures/backgrounds/cockpit_right"));
            m_nearestBackgroundBottom = new Movable(a_content, a_content.Load<Texture2D>("textures/backgrounds/cockpit_bottom"));
            m_nearestBackgroundLeft = new Movable(a_content, a_content.Load<Texture2D>("textures/backgrounds/cockpit_left"));
            m_nearestBackgroundTop.LocalPosition = ms_nearestBackgroundTopPosition;
            m_nearestBackgroundRight.LocalPosition = ms_nearestBackgroundRightPosition;
            m_nearestBackgroundBottom.LocalPosition = ms_nearestBackgroundBottomPosition;
            m_nearestBackgroundLeft.LocalPosition = ms_nearestBackgroundLeftPosition;
        }

        public void AddHostages(ContentManager a_content, CollidableParams[] a_hostageParamsList)
        {
            // Each hostage is told about the bomber and the grid and is placed in the near layer.
            // A null array makes foreach throw.
            foreach(CollidableParams    cp in a_hostageParamsList)
            {
                Hostage hostage = new Hostage(a_content, cp.TexName, cp.ColTexName, m_clusterSet, m_bomber);
                hostage.LocalPosition = cp.MyPosition;            
                NearDynamicObjects.Add(hostage);
            }
        }


        public void AddObstacles(ContentManager a_content, ObstacleParams[] a_obstacleParamsList)
        {
            foreach (ObstacleParams op in a_obstacleParamsList)
            {
                Obstacle    obst = new Obstacle(a_content, op.TexName, op.ColTexName, m_clusterSet);
                obst.LocalPosition = op.MyPosition;

                IPositionUpdaterParams          posUpParams = op.MyPositionUpdaterParams;
                // A params type that ComputePositionUpdaterFromParams does not recognise leaves
                // the obstacle with a null PositionUpdater.
                IPositionUpdater                posUp = ComputePositionUpdaterFromParams(posUpParams);
                obst.PositionUpdater=posUp;

                NearDynamicObjects.Add(obst);
            }
        }

        /// <summary>
        /// Picks an updater by the runtime type of the params. The VPhysics test comes first, so if
        /// a VPhysics params object also matches a later test, it still gets the cyclic physics
        /// updater. Null or unknown params return null, because is is false for null.
        /// </summary>
        public IPositionUpdater ComputePositionUpdaterFromParams(IPositionUpdaterParams a_params)
        {
            if (a_params is LinearPositionUpdaterVPhysicsParams)
            {
                LinearPositionUpdaterVPhysicsParams linPosUpPhysParam = a_params as LinearPositionUpdaterVPhysicsParams;
                return new LinearPositionUpdaterVPhysicsCyclic(linPosUpPhysParam);
            }
            else if (a_params is LinearPositionUpdaterParams)
            {
                LinearPositionUpdaterParams linPosUpParam = a_params as LinearPositionUpdaterParams;
                // Linear obstacles always start in the same direction, given by true.
                bool    initialDir=true;
                return new LinearPositionUpdater(linPosUpParam, initialDir);
            }
            else if (a_params is SinusoidalPositionUpdaterParams)
            {
                SinusoidalPositionUpdaterParams sinPosUpParam = a_params as SinusoidalPositionUpdaterParams;
                return new SinusoidalPositionUpdater(sinPosUpParam);
            }
            else
                return null;
        }

	    /// <summary>
	    /// The bomber is checked before the other colliders. The colliders are enumerated from a
	    /// copy, so a collision response can add or remove colliders without breaking the foreach.
	    /// </summary>
	    public void HandleCollision()
        {
            HandleCollision(CurrentBomber);
            List<Collider>      col = new List<Collider>(m_colliders);
            foreach(Collider   c in col)
            {
                HandleCollision(c);
            }
        }

	    public void HandleCollision (Collider a_collider)
        {
            // Hidden colliders do no tests at all, against either the landscape or the grid.
            if(!a_collider.Visible)
                return;

            // The collider's collision list is cleared before the landscape test, so results from
            // the last frame are not mixed with this one.
            a_collider.ClearCollisionStructList();
            Collide(a_collider);            
            List<Point> linkedClusters;
            // Finds every cell the collider's sprite rectangle overlaps. An object there may span
            // several of those cells.
            GlobalClusterSet.GetCellsFromRectangle(a_collider.SpriteRectangle, out linkedClusters);

            // Used as a set, with the int value ignored. An object listed in two overlapped cells
            // is collided only once, not twice.
            Dictionary<Clusterizable, int> list = new Dictionary<Clusterizable, int>();

            foreach(Point p in linkedClusters)
            {
                // Cells are stored row by row. With a width of 128, cell (3, 2) is at index 2 *
                // 128 + 3 = 259.
                List<Clusterizable> rectList = GlobalClusterSet.ClusterizablesListArray[p.Y * GlobalClusterSet.Width + p.X];
                for(int i=0; i<rectList.Count; i++)    
                {
                    if(!list.ContainsKey(rectList[i]))
                        list.Add(rectList[i],0);
                }
            }

            foreach(KeyValuePair<Clusterizable, int> pair in list)
            {
                pair.Key.Collide(a_collider);
            }
        }

        /// <summary>
        /// Builds the collision array from the picture. Fully transparent pixels and grey pixels,
        /// those with R, G and B equal (black and white included), become Transparent, and any
        /// other pixel becomes Blue. For example, (200, 200, 200, 255) maps to Transparent and
        /// (120, 80, 40, 255) maps to Blue, so only coloured pixels are non-transparent.
        /// </summary>
        public override void ExtractCollisionColorArrayFromTexture()
        {
            int         mapSize = PictureTex.Width * PictureTex.Height;
            Color[]     source = new Color[mapSize];
            PictureTex.GetData<Color>(source);

	        CollisionColorArray = new Color[mapSize];
	        for(int k = 0; k < mapSize; k++)
	        {
	   	        Color	col = source[k];
		        if(col.A == 0)
                {//image argb alpha==0 is transparent
                    CollisionColorArray[k] = Color.Transparent;
                }
		        else if(col.R == col.G && col.R == col.B)
                {//black or white
                    CollisionColorArray[k] = Color.Transparent;
                }
		        else
                {
                    CollisionColorArray[k] = Color.Blue;
                }
	        }
        }

        public Texture2D backgroundTex
        {
            get { return m_backgroundTex; }
            set { m_backgroundTex = value; }
        }

        public Texture2D collisionTex
        {
            get { return m_collisionTex; }
            set { m_collisionTex = value; }
        }

        public Color    CollisionColor
        {
            get { return m_collisionColor; }
            set { m_collisionColor = value; }
        }

        public Color[]              collisionTextureData
        {
            get { return m_collisionTextureData; }
            set { m_collisionTextureData = value; }
        }

        /// <summary>
        /// Read-only, and the same default for every level.
        /// </summary>
        public Vector2  Gravity
        {
            get { return CollisionStruct.DefaultGravity; }
        }

        public ClusterSet GlobalClusterSet
        {
            get { return m_clusterSet; }
            set { m_clusterSet = value; }
        }

        public List<Drawable> NearestDynamicObjects
        {
            get { return m_nearestDynamicObjects; }
            set { m_nearestDynamicObjects = value; }
        }

        List<Drawable> NearestDynamicObjectToRemove
        {
            get { return m_nearestDynamicObjectToRemove; }
            set { m_nearestDynamicObjectToRemove = value; }
        }

        public List<Drawable> NearDynamicObjects
        {
            get { return m_nearDynamicObjects; }
            set { m_nearDynamicObjects = value; }
        }

        public List<Drawable> FarDynamicObjects
        {
            get { return m_farDynamicObjects; }
            set { m_farDynamicObjects = value; }
        }

        public List<Drawable> FarestDynamicObjects
        {
            get { return m_farestDynamicObjects; }
            set { m_farestDynamicObjects = value; }
        }
        
        public Bomber CurrentBomber
        {
            get { return m_bomber; }
        }

        public BombManager CurrentBombManager
        {
            get { return m_bombManager; }
        }

        public List<Collider> Colliders
        {
            get { return m_colliders; }
        }


        /// <summary>
        /// Painting order is: the landscape from the base class, then the farthest layer, the far
        /// layer, the colliders and the near layer. The nearest layer and the cockpit are left to
        /// DrawNearest, so they can be drawn in a later pass.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            base.Draw(spriteBatch, a_displayWindow);
            foreach(Drawable d in FarestDynamicObjects)
            {
                d.Draw(spriteBatch, a_displayWindow);
            }
            foreach(Drawable d in FarDynamicObjects)
            {
                d.Draw(spriteBatch, a_displayWindow);
            }
            foreach(Collider c in Colliders)
            {
                c.Draw(spriteBatch, a_displayWindow);
            }
            foreach(Drawable d in NearDynamicObjects)
            {
                d.Draw(spriteBatch, a_displayWindow);
            }
        }

        public void AddNearestDynamicObject(Drawable a_object)
        {
            NearestDynamicObjects.Add(a_object);
        }

        /// <summary>
        /// Only queues the object; it stays in the nearest list until the end of the current or
        /// next Update. Calling this from inside a nearest object's Update is therefore allowed.
        /// </summary>
        public void RemoveNearestDynamicObject(Drawable a_object)
        {
            NearestDynamicObjectToRemove.Add(a_object);
        }

        /// <summary>
        /// Removing an object that is not in the list does nothing. The queue is emptied every
        /// time.
        /// </summary>
        void HandleNearestDynamicObjectRemoving()
        {
            foreach(Drawable d in NearestDynamicObjectToRemove)
            {
                NearestDynamicObjects.Remove(d);
            }
            NearestDynamicObjectToRemove.Clear();
        }

        /// <summary>
        /// Nearest objects go first, then the cockpit frame, then the HUD text, so the HUD sits
        /// above everything.
        /// </summary>
        public void DrawNearest(SmartSpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            foreach(Drawable d in NearestDynamicObjects)
            {
                d.Draw(spriteBatch, a_displayWindow);
            }
            m_nearestBackgroundTop.Draw(spriteBatch, a_displayWindow);
            m_nearestBackgroundRight.Draw(spriteBatch, a_displayWindow);
            m_nearestBackgroundBottom.Draw(spriteBatch, a_displayWindow);
            m_nearestBackgroundLeft.Draw(spriteBatch, a_displayWindow);

            {
                // Bunker Buster text in HUD
                float   tutoPanelTextScale = .5f;
                {
                    // Fuel turns red at 500 or below.
                    Color fColor = (CurrentBomber.Fuel > 500 ? Color.White : Color.Red);
                    // The "000" format pads to three digits: 42 shows as "042", and values above
                    // 999 show every digit.
                    spriteBatch.ScaledDrawString(m_hudFont, CurrentBomber.Fuel.ToString("000"), m_fuelLeftPosition, fColor, 0, Vector2.Zero,
                                                    tutoPanelTextScale, SpriteEffects.None, 0);

                    spriteBatch.ScaledDrawString(m_hudFont, m_rankStarLeft.ToString("00"), m_rankStarLeftPosition, Color.White, 0, Vector2.Zero,
                                                    tutoPanelTextScale, SpriteEffects.None, 0);

                    // Grouped digits: 1234567 shows as "1,234,567" with the current culture's
                    // separator, and 0 shows as "0".
                    spriteBatch.ScaledDrawString(m_hudFont, m_totalScore.ToString("###,###,##0"), m_totalScorePosition, Color.White, 0, Vector2.Zero,
                                                    tutoPanelTextScale, SpriteEffects.None, 0);

                    // The bomb count is white above 10, the value of m_cClusterSetCellWidth, and
                    // red at 10 or fewer.
                    Color bColor = (CurrentBomber.NbBombs > m_cClusterSetCellWidth ? Color.White : Color.Red);

                    spriteBatch.ScaledDrawString(m_hudFont, CurrentBomber.NbBombs.ToString("000"), m_bombLeftPosition, bColor, 0, Vector2.Zero,
                                                    tutoPanelTextScale, SpriteEffects.None, 0);

                    // Zero or negative counts both show the warning, and both warnings can appear
                    // at once.
                    if(m_bomber.NbBombs<=0)
                    {
                        spriteBatch.ScaledDrawString(m_armyFont, "No more bombs", m_noMoreBombsPosition, Color.White, 0, Vector2.Zero,
                                                        m_messagesScale, SpriteEffects.None, 0);
                    }
                    if(m_bomber.Fuel<=0)
                    {
                        spriteBatch.ScaledDrawString(m_armyFont, "No more fuel", m_noMoreFuelPosition, Color.White, 0, Vector2.Zero,
                                                        m_messagesScale, SpriteEffects.None, 0);
                    }
                }
            }
        }

        /// <summary>
        /// The HUD values are refreshed before the layers update, so DrawNearest shows this frame's
        /// score and star count. Layers update in the same back-to-front order Draw uses, with the
        /// nearest layer last. Queued removals are applied only after that layer's loop ends. The
        /// method always returns true.
        /// </summary>
        public override bool Update(GameTime gameTime)
        {
            m_totalScore = GamerProgression.ms_gamerProgression.Score.CurrentScore;
            m_rankStarLeft = GamerProgression.ms_gamerProgression.NbStars;

            base.Update(gameTime);
            foreach(Drawable d in FarestDynamicObjects)
            {
                d.Update(gameTime);
            }
            foreach(Drawable d in FarDynamicObjects)
            {
                d.Update(gameTime);
            }
            // A copy, for the same reason as in HandleCollision: a collider's Update may add or
            // remove colliders.
            List<Collider> col = new List<Collider>(Colliders);
            foreach(Collider c in col)
            {
                c.Update(gameTime);
            }
            foreach(Drawable d in NearDynamicObjects)
            {
                d.Update(gameTime);
            }
            foreach(Drawable d in NearestDynamicObjects)
            {
                d.Update(gameTime);
            }
            HandleNearestDynamicObjectRemoving();
            return true;
        }

        /// <summary>
        /// The two-argument form does nothing; only the overload with a value moves the bomber.
        /// </summary>
        public virtual void  HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
        }

        /// <summary>
        /// a_value goes to the physics updater as the impulse to apply. Nothing happens if the
        /// bomber is hidden or its updater is of any other type.
        /// </summary>
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value)
        {
            if(!CurrentBomber.Visible)
                return;
            LinearPositionUpdaterVPhysicsBomber     updater = CurrentBomber.PositionUpdater as LinearPositionUpdaterVPhysicsBomber;
            if(updater != null)
                updater.SetApplyImpulse(a_value);
        }

        public void HandleBPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
            if(!CurrentBomber.Visible)
                return;
            // Whether a bomb really leaves, for example with none left, is up to Bomber.DropBomb.
            CurrentBomber.DropBomb();
        }

        public virtual bool OnlyResolveAButtonIfHasBeenReleased()
        {
            return true;
        }


        /// <summary>
        /// collisionTex must be set first; otherwise m_collisionTex is null and its Width throws.
        /// </summary>
        public void ExtractTextureCollisionData()
        {
            m_collisionTextureData = new Color[m_collisionTex.Width * m_collisionTex.Height];
            m_collisionTex.GetData<Color>(m_collisionTextureData);
        }

        /// <summary>
        /// Colliders added or removed during HandleCollision or Update take effect next pass,
        /// because both loops iterate copies.
        /// </summary>
        public void AddCollider(Collider a_collider)
        {
            m_colliders.Add(a_collider);
        }

        public void RemoveCollider(Collider a_collider)
        {
            m_colliders.Remove(a_collider);
        }
    }
}
