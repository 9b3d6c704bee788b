/*
 * Creates the level's targets from their parameters and tracks which are still to be hit, ending
 * the level when none remain. AddTargets places each target among the level's near dynamic objects
 * and records it in a dictionary used as a set of pending targets. Targets report contact through
 * OnTargetContact, which removes them and plays a voice sound. On the last target, it pauses time
 * and starts the bomber's success fly-away.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using System.Collections.Generic;
using BaseDataTypes;
using BomberDataTypes;


namespace Bomber
{

    
    /// <summary>
    /// Handle the different targets in the game
    /// </summary>
    public class TargetManager
    {
        #region Fields
        ContentManager   m_content;
        Level            m_level;
        Bomber           m_bomber;
        ClusterSet       m_clusterSet;

        /// <summary>
        /// Pending targets; only the keys matter, and every value is 0.
        /// </summary>
        Dictionary<Target,int>   m_targetDictionnary;
        #endregion

        #region Initialization
        public TargetManager(ContentManager a_content, Level a_level, Bomber a_bomber, ClusterSet a_clusterSet)
        {
            m_content = a_content;
            m_level = a_level;
            m_bomber = a_bomber;
            m_clusterSet = a_clusterSet;
            m_targetDictionnary = new Dictionary<Target, int>();
        }

        public void AddTargets(CollidableParams[] a_targetParamsList)
        {
            Target target;
            foreach(CollidableParams targetParams in a_targetParamsList)
            {
                // Parameters of type FatMustacheParams produce a FatMustache; everything else
                // produces a plain Target.
                if (!(targetParams is FatMustacheParams))
                {
                    target = new Target(CurrentContent, targetParams.TexName, targetParams.ColTexName, m_clusterSet, this);
                }
                else
                {
                    target = new FatMustache(CurrentContent, targetParams.TexName, targetParams.ColTexName, m_clusterSet, this);
                }
                target.CurrentTargetManager = this;
                target.LocalPosition = targetParams.MyPosition;
                CurrentLevel.NearDynamicObjects.Add(target);
                m_targetDictionnary.Add(target, 0);
            }
        }


        #endregion

        #region EventManagement

        public void OnTargetContact(Target a_target)
        {
            // Contacts are ignored once success has been reached, or while the bomber is hidden
            // after a crash.
            if (CurrentBomber.GameStatus == EGameStatus.Success)
                return;

            if (!CurrentBomber.Visible)
                return;

            // Remove returns false for a target already counted, so repeated contacts from one
            // target count only once.
            if (!m_targetDictionnary.Remove(a_target))
                return;

            // The seed is the sum of the bomber's coordinates truncated to int, so the same
            // position always picks the same sound.
            int randSeed = (int)(m_bomber.LocalPosition.X + m_bomber.LocalPosition.Y);
            System.Random r = new System.Random(randSeed);
            int lastFoxieSoundOffset = 12;
            // Picks one of 13 sounds, from foxie_allright up to foxie_allright+12, because Next's upper
            // bound is exclusive.
            BomberAudio.Instance.PlaySoundEffect((int)ESoundEffect.foxie_allright + r.Next(lastFoxieSoundOffset+1));

            // When the last pending target is removed, time is paused and the bomber turns ghost;
            // the bomber's own Update later sets Success.
            if (m_targetDictionnary.Count == 0)
            {
                Base.Time.Pause();
                CurrentBomber.HandleSuccess();
            }                                    
        }



        #endregion

        #region Accessors
        /// <summary>
        /// current content.
        /// </summary>
        public ContentManager CurrentContent
        {
            get { return m_content; }
            set { m_content = value; }
        }

        /// <summary>
        /// current level.
        /// </summary>
        public Level CurrentLevel
        {
            get { return m_level; }
            set { m_level = value; }
        }

        /// <summary>
        /// Current Bomber.
        /// </summary>
        public Bomber CurrentBomber
        {
            get { return m_bomber; }
            set { m_bomber = value; }
        }
        #endregion

    }
}
