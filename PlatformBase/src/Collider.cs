/*
 * A moving collidable object that prepares, from its collision texture, the data used to test it
 * against other collidables. At construction it builds four border rows of offsets that lie one
 * pixel outside the texture. It also builds an outline holding the top and bottom marked pixel of
 * each column and, when an impact picture name is given, loads that texture's pixels. It keeps a
 * sorted list of CollisionStruct entries, filled by AddCollisionStruct and emptied by
 * ClearCollisionStructList. The virtual Handle and TestAndHandle methods are hooks with neutral
 * defaults.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    // Classe mère des objets collidables dynamiques

    public class Collider : Collidable
    {
        private List<CollisionStruct> m_collisionStructList;
        private bool m_isColliding;

        /// <summary>
        /// Border offsets relative to the collider's top-left corner.
        /// RefinedCollisionUpdater.TestCollisionRow adds the collider's world position to each one.
        /// </summary>
        private Point[] m_rowUp;
        private Point[] m_rowDown;
        private Point[] m_rowLeft;
        private Point[] m_rowRight;

        private List<Point> m_outlinePixelList;
        private Texture2D m_impactTex;
        private Color[] m_impactTextureData;

        /// <summary>
        /// The row and outline steps read CollisionTex and CollisionColorArray from the base class,
        /// so they run only after the base constructor has loaded them.
        /// </summary>
        public Collider(ContentManager content, string pictureName, string collisionName, string impactName)
            : base(content, pictureName, collisionName)
        {           
            m_collisionStructList = new List<CollisionStruct>();
            m_isColliding = false;

            // On crée la base du collider pour les collisions
            InitCollisionRows();

            // On crée le contour de l'image du collider
            InitOutline();

            ImpactTex = null;
            // An empty impact name leaves both ImpactTex and ImpactTextureData null, so users of
            // either must check for null.
            if (impactName.Length != 0)
            {
                ImpactTex = content.Load<Texture2D>(impactName);
                ExtractImpactData();
            }
        }

        // Initialisation des lignes de collision
        public void InitCollisionRows()
        {
            // ligne du haut
            RowUp = new Point[CollisionTex.Width];
            // Each row sits one pixel outside the texture: up at Y = -1, down at Y = Height, left
            // at X = -1 and right at X = Width, so a hit on a row means something touches that
            // side. For a 4x3 texture, RowUp runs from (0,-1) to (3,-1) and RowRight from (4,0) to
            // (4,2).
            for (int i = 0; i <= CollisionTex.Width - 1; i++)
            {
                RowUp[i].X = i;
                RowUp[i].Y = -1;
            }

            // ligne du bas
            RowDown = new Point[CollisionTex.Width];
            for (int i = 0; i <= CollisionTex.Width - 1; i++)
            {
                RowDown[i].X = i;
                RowDown[i].Y = CollisionTex.Height;
            }

            // ligne de gauche
            RowLeft = new Point[CollisionTex.Height];
            for (int i = 0; i <= CollisionTex.Height - 1; i++)
            {
                RowLeft[i].X = -1;
                RowLeft[i].Y = i;
            }

            // ligne de droite
            RowRight = new Point[CollisionTex.Height];
            for (int i = 0; i <= CollisionTex.Height - 1; i++)
            {
                RowRight[i].X = CollisionTex.Width;
                RowRight[i].Y = i;
            }
        }

        /// <summary>
        /// For each column, records the first and last pixel whose color is either the fixed color
        /// built below or HitCollisionColor, read in row-major order (index h * width + w). A
        /// column with one match adds only its top point, and a column with none adds nothing. For
        /// example, matches at rows 2, 5 and 9 of column 7 give (7,2) and (7,9).
        /// </summary>
        public void InitOutline()
        {
            m_outlinePixelList = new List<Point>();
            Color colorN = new Color(0, 0, 254, 255);
            Color colorH = HitCollisionColor;
            Color[] cArray = CollisionColorArray;
            int width = CollisionTex.Width;
            for (int w = 0; w < width; w++)
            {
                int top = -1;
                int bottom = -1;
                for (int h = 0; h < CollisionTex.Height; h++)
                {
                    Color current = cArray[h * width + w];
                    if (current == colorN || current == colorH)
                    {
                        if (top == -1)
                        {
                            top = h;
                        }
                        else
                        {
                            // Every later match overwrites this, so it ends as the lowest matching
                            // row.
                            bottom = h;
                        }
                    }
                }
                if (top != -1)
                {
                    m_outlinePixelList.Add(new Point(w, top));
                }
                if (bottom != -1)
                {
                    m_outlinePixelList.Add(new Point(w, bottom));
                }
            }
        }

        public void ClearCollisionStructList()
        {
            m_collisionStructList.Clear();
        }

        public void AddCollisionStruct(CollisionStruct a_collisionStruct)
        {
            // Inserting at the index BinarySearch gives keeps the list sorted for the next search.
            int l_index = m_collisionStructList.BinarySearch(a_collisionStruct, a_collisionStruct);
            // A non-negative index means the comparer found an equal entry, so duplicates are
            // dropped. Otherwise ~l_index is the insertion point that keeps the order. The struct
            // passes itself as the IComparer.
            if (l_index < 0)
            {
                m_collisionStructList.Insert(~l_index, a_collisionStruct);
            }
        }

        /// <summary>
        /// Copies the impact texture's pixels row by row into Width * Height colors. ImpactTex must
        /// already be loaded, as the constructor ensures.
        /// </summary>
        public void ExtractImpactData()
        {
            m_impactTextureData = new Color[m_impactTex.Width * m_impactTex.Height];
            m_impactTex.GetData<Color>(m_impactTextureData);
        }

        /// <summary>
        /// Default hooks: a hit counts as handled, both jump tests report that no jump happened,
        /// and speed injection is ignored.
        /// </summary>
        virtual public bool HandleHit(Collidable a_collidable)
        { 
            return true; 
        }

        virtual public bool TestAndHandleJump()
        {
            return false;
        }

        virtual public bool TestAndHandleBigJump(float a_injectedVerticalSpeed)
        {
            return false;
        }

        virtual public void HandleSpeedInjection(Vector2 a_injectedSpeed)
        { }

        //--------------------accesseurs---------------------
        public List<CollisionStruct> CollisionStructList
        {
            get
            {
                return m_collisionStructList;
            }
        }

        public bool IsColliding
        {
            get
            {
                return m_isColliding;
            }
            set
            {
                m_isColliding = value;
            }
        }

        public Point[] RowUp
        {
            get
            {
                return m_rowUp;
            }
            set
            {
                m_rowUp = value;
            }
        }

        public Point[] RowDown
        {
            get
            {
                return m_rowDown;
            }
            set
            {
                m_rowDown = value;
            }
        }

        public Point[] RowLeft
        {
            get
            {
                return m_rowLeft;
            }
            set
            {
                m_rowLeft = value;
            }
        }

        public Point[] RowRight
        {
            get
            {
                return m_rowRight;
            }
            set
            {
                m_rowRight = value;
            }
        }

        public List<Point> OutlinePixelList
        {
            get
            {
                return m_outlinePixelList;
            }
            set
            {
                m_outlinePixelList = value;
            }
        }


        public Texture2D ImpactTex
        {
            get
            {
                return m_impactTex;
            }
            set
            {
                m_impactTex = value;
            }
        }

        public Color[] ImpactTextureData
        {
            get
            {
                return m_impactTextureData;
            }
            set
            {
                m_impactTextureData = value;
            }
        }
    }
}
