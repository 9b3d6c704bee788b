using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// Entries in rows of a given number of cells, from the origin. Left and right step one entry,
    /// up and down one row; both wrap around.
    /// </summary>
    public class GridMenuLayouter : IMenuEntriesLayouter
    {
        int m_columns;
        int m_cellWidth;
        int m_cellHeight;
        Vector2 m_origin;

        public GridMenuLayouter(int a_columns, int a_cellWidth, int a_cellHeight, Vector2 a_origin)
        {
            m_columns = a_columns;
            m_cellWidth = a_cellWidth;
            m_cellHeight = a_cellHeight;
            m_origin = a_origin;
        }

        public Vector2 GetEntryPosition(int a_index)
        {
            return m_origin + new Vector2((a_index % m_columns) * m_cellWidth, (a_index / m_columns) * m_cellHeight);
        }

        public int Left(int a_selectedEntry, int a_entryCount)
        {
            return (a_selectedEntry + a_entryCount - 1) % a_entryCount;
        }

        public int Right(int a_selectedEntry, int a_entryCount)
        {
            return (a_selectedEntry + 1) % a_entryCount;
        }

        /// <summary>
        /// From the first row, goes to the last entry of the same column.
        /// </summary>
        public int Up(int a_selectedEntry, int a_entryCount)
        {
            int entry = a_selectedEntry - m_columns;
            if (entry < 0)
            {
                entry = a_selectedEntry;
                while (entry + m_columns < a_entryCount)
                {
                    entry += m_columns;
                }
            }
            return entry;
        }

        /// <summary>
        /// From the last entry of a column, goes to the first row.
        /// </summary>
        public int Down(int a_selectedEntry, int a_entryCount)
        {
            int entry = a_selectedEntry + m_columns;
            if (entry >= a_entryCount)
            {
                entry = a_selectedEntry % m_columns;
            }
            return entry;
        }
    }
}
