/*
 * Builds a random ground strip once, in the constructor. Elements from the given texture list are
 * picked with a seeded Random, aligned to the bottom, and laid left to right into a picture
 * texture, while a matching collision texture marks each non-transparent pixel with the collision
 * color. Placement starts further right when the elements are narrow in total, and it stops at the
 * first element that would reach x = 1100. The same seed and list give the same layout. The given
 * list is shrunk as elements are placed, so the caller's list loses them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bomber
{
    public class LandscapeGenerator
    {
        Texture2D m_landscapeTex;

        public Texture2D LandscapeTex
        {
            get { return m_landscapeTex; }
        }
        Texture2D m_landscapeColTex;

        public Texture2D LandscapeColTex
        {
            get { return m_landscapeColTex; }
        }

        List<Texture2D> m_elementsList;

        // default cell size
        int m_defaultCellSize = 128;

        int m_seed;

        public LandscapeGenerator(List<Texture2D> a_listOfLandscapeElements, int a_seed, GraphicsDevice a_graphicsDevice)
        {
            m_elementsList = a_listOfLandscapeElements;
            m_seed = a_seed;

            m_landscapeTex = new Texture2D(a_graphicsDevice, Base.Constants.ms_virtualResolutionWidth, Base.Constants.ms_virtualResolutionHeight);
            m_landscapeColTex = new Texture2D(a_graphicsDevice, Base.Constants.ms_virtualResolutionWidth, Base.Constants.ms_virtualResolutionHeight);

            GenerateRandomLandscape();
        }

        void GenerateRandomLandscape()
        {
            #region calculate max nb of cells
            // maximum of cells of the generated landscape
            int l_nbOfFilledCells;
            int l_width = 0;
            foreach (Texture2D l_text in m_elementsList)
            {
                l_width += l_text.Width;
            }
            // This is the total width in 128-pixel cells, capped at 8; for example, elements of
            // 300, 250 and 150 px give 700 / 128 = 5 cells.
            l_nbOfFilledCells = l_width / m_defaultCellSize;
            if (l_nbOfFilledCells > 8)
            {
                l_nbOfFilledCells = 8;
            }
            #endregion

            // placement at the begining of the level
            int l_initPlacement;
            // Fewer cells means a later start: 7-8 cells start at cell 0, 5-6 at cell 1, 3-4 at
            // cell 2 and 0-2 at cell 3. With 5 cells the start is 1 * 128 + 180 = 308.
            if (l_nbOfFilledCells > 6)
            {
                l_initPlacement = 0;
            }
            else
            {
                l_initPlacement = 1;
            }
            if (l_nbOfFilledCells <= 4)
            {
                l_initPlacement = 2;
            }
            if (l_nbOfFilledCells <= 2)
            {
                l_initPlacement = 3;
            }
            l_initPlacement *= m_defaultCellSize;
            l_initPlacement += 180;// introduction of an offset


            // clear both textures
            Color[] l_clearData = new Color[m_landscapeTex.Width * m_landscapeTex.Height];
            m_landscapeTex.SetData(l_clearData);
            m_landscapeColTex.SetData(l_clearData);

            // place elements 1 by 1
            int l_nbElements = m_elementsList.Count;
            for (int l_step = 0; l_step < l_nbElements; l_step++)
            {
                // random selection
                int l_randomIndex = new Random(m_seed += 123 * l_step).Next(0, m_elementsList.Count);
                // extract data from selected texture
                Color[] l_dataText = ExtractColorArrayFromTexture(m_elementsList[l_randomIndex]);
                // extract collision data from selected texture
                Color[] l_dataCol = new Color[l_dataText.Length];
                int l_index = 0;
                foreach (Color l_pixel in l_dataText)
                {
                    // Pixels with any alpha become collision pixels; fully transparent ones stay
                    // at the default color.
                    if (l_pixel.A != 0)
                    {
                        l_dataCol[l_index] = Collidable.HitCollisionColor;
                    }
                    l_index++;
                }
                //build destination rectangle
                int l_positionX = l_initPlacement;
                // Aligns the bottom of each element to y = 648.
                int l_positionY = 648 - m_elementsList[l_randomIndex].Height;

                Microsoft.Xna.Framework.Rectangle l_destination = new Rectangle(l_positionX, l_positionY, m_elementsList[l_randomIndex].Width, m_elementsList[l_randomIndex].Height);


                // The first element that would reach x = 1100 ends generation, even if later,
                // narrower elements would fit.
                if ((l_positionX + l_destination.Width) >= 1100)
                {
                    return;
                }
                else
                {

                    // texture
                    m_landscapeTex.SetData(0, l_destination, l_dataText, 0, m_elementsList[l_randomIndex].Width * m_elementsList[l_randomIndex].Height);

                    // collision texture
                    m_landscapeColTex.SetData(0, l_destination, l_dataCol, 0, m_elementsList[l_randomIndex].Width * m_elementsList[l_randomIndex].Height);

                    l_initPlacement += m_elementsList[l_randomIndex].Width;

                    // Removing the placed element keeps it from being picked again.
                    m_elementsList.RemoveAt(l_randomIndex);
                }
            }
        }

        #region getters

        private Color[] ExtractColorArrayFromTexture(Texture2D a_texture)
        {
            Color[] result = new Color[a_texture.Width * a_texture.Height];
            a_texture.GetData(result);
            return result;
        }
        #endregion
    }
}
