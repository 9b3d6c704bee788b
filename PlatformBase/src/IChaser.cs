/*
 * Runs a fixed number of items along one path that is recorded once at construction. The position
 * updater is stepped in 16 ms increments over one cycle of a_bakingTimeMs, and each sample is
 * cached. Items are spread evenly along the cycle. Each Update advances every item's time, calls
 * OnLoop whenever the item wraps past the end of the cycle, and places it at the cached sample.
 * Initialize must run after construction and before Update or Draw, because it creates the items
 * through the virtual AllocateItem.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class IChaser: Drawable
    {
        public const int PositionCacheDeltaTimeMs = 16;

        private int m_bakingTimeMs; // temps total d'un cycle en millisecondes
        private int m_nbItems; // nb items dans le cycle
        private ChaserInfo [] m_chaserInfoArray;

        // On créé un cache de 16 millisecondes en 16 millisecondes
        private Vector2[] m_positionCache;

        public IChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, ITextureUpdater a_textureUpdater)
            : base(a_content, null)
        {
            m_bakingTimeMs = a_bakingTimeMs;
            m_nbItems = a_nbItems;
            TextureUpdater = a_textureUpdater;

            // Drives the passed updater through the whole cycle, so afterwards its state reflects
            // the end of the cycle.
            BuildPositionCache(a_positionUpdater);
        }

        public void Initialize()
        {
            InitChaserInfoArray(m_nbItems);
        }

        virtual public Movable AllocateItem()
        {
            return null;
        }

        virtual public void OnLoop(ref ChaserInfo a_chaserInfo)
        { }

        public override bool Update(GameTime gameTime)
        {
            for (int i=0; i<m_chaserInfoArray.Length; i++)
            {
                ChaserInfo info = m_chaserInfoArray[i];
                // on calcule le currentMovable
                Movable movable = info.CurrentMovable;

                // on calcule l'heure courante dans le chaser
                int deltaTms = gameTime.ElapsedGameTime.Milliseconds;
                // Comparing whole cycles before and after the step detects a wrap. With a 1000 ms
                // cycle, 990 + 16 = 1006 moves from cycle 0 to cycle 1, so OnLoop runs and the
                // time becomes 6.
                int loopsBefore = info.TimeMs / m_bakingTimeMs;
                info.TimeMs += deltaTms;
                int loopsAfter = info.TimeMs / m_bakingTimeMs;

                // on appelle OnLoop si on repasse par 0
                if (loopsBefore != loopsAfter)
                {
                    OnLoop(ref info);
                    info.CurrentMovable.Visible = info.Visible;
                }

                // on recupere le vrai temps relatif
                info.TimeMs = info.TimeMs % m_bakingTimeMs;

                // calcul de la position
                Vector2 position = new Vector2();
                ComputePositionFromCache(info.TimeMs, ref position);
                info.CurrentMovable.LocalPosition = position;

                // on calcul le mouvement de sa texture 
                movable.Update(gameTime);
            }

            return true;
        }

        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            foreach (ChaserInfo info in m_chaserInfoArray)
            {
                info.CurrentMovable.Draw(spriteBatch, a_displayWindow);
            }
        }


        private void BuildPositionCache(IPositionUpdater a_positionUpdater)
        {
            // One sample per 16 ms plus one. For example, 1000 ms gives 62 + 1 = 63 samples, at 0,
            // 16, ... 992 ms.
            int cacheLen = m_bakingTimeMs / PositionCacheDeltaTimeMs+1;
            m_positionCache = new Vector2[cacheLen];

            TimeSpan totalGameTime = TimeSpan.Zero;
            TimeSpan elapsedGameTime = TimeSpan.FromMilliseconds(PositionCacheDeltaTimeMs);

            for (int i = 0; i < cacheLen; i++)
            {
                // Total time is i*16 ms, the time of sample i's slot.
                totalGameTime = TimeSpan.FromMilliseconds(i*PositionCacheDeltaTimeMs);
                GameTime gameTime = new GameTime(totalGameTime, elapsedGameTime);
                a_positionUpdater.Update(gameTime);
                m_positionCache[i] = a_positionUpdater.GetPosition();
            }
        }

        private void InitChaserInfoArray(int a_nbItems)
        {
            // Starting offsets are evenly spaced: 1000 ms with 4 items gives 0, 250, 500 and 750.
            // a_nbItems must be positive, and every item shares this chaser's TextureUpdater.
            int delta = m_bakingTimeMs / a_nbItems;
            m_chaserInfoArray = new ChaserInfo[a_nbItems];
            for (int i = 0; i < a_nbItems; i++)
            {
                m_chaserInfoArray[i] = new ChaserInfo(i * delta, true, AllocateItem());
                m_chaserInfoArray[i].CurrentMovable.TextureUpdater = TextureUpdater;
            }
        }

        private void ComputePositionFromCache(int a_timeMs, ref Vector2 position)
        {
            // Takes the sample at or before the given time, without interpolation. Times in [0,
            // a_bakingTimeMs) map to index (a_bakingTimeMs - 1) / 16 at most, which stays inside
            // the cache.
            int cacheIndex = a_timeMs / PositionCacheDeltaTimeMs;
            position = m_positionCache[cacheIndex];
        }
    }
}
