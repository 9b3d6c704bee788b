/*
 * Chooses which chasers in a row of rain chasers are visible on each cycle. The constructor lists
 * every line of a_nbRainChasers flags that has exactly a_nbGaps false entries, then records for
 * each line which lines may follow it. OnLoop is called per chaser when it wraps. When chaser 0
 * wraps, it moves to a random allowed line; every chaser then takes its flag from the current
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace PlatformBase
{
    public class RainChaserManager
    {
        private int m_nbRainChasers;
        private int m_nbGaps; // nb min de trous dans la pluie

        private bool[][] m_lineArray;
        private List<int>[] m_matchingLines;
        private int m_currentLineIndex;



        /// <summary>
        /// Requires 0 &lt;= a_nbGaps &lt;= a_nbRainChasers, since more gaps than chasers produce no
        /// lines. The line count is the binomial coefficient; for example, 4 chasers with 2 gaps
        /// give 6 lines.
        /// </summary>
        public RainChaserManager(int a_nbRainChasers, int a_nbGaps)
        {
            // l'objet se place dans la première ligne
            m_nbRainChasers = a_nbRainChasers;
            m_nbGaps = a_nbGaps;
            // Index 0 is the first line produced, which has its gaps at the lowest indices, such
            // as F F T T for 4 chasers and 2 gaps.
            m_currentLineIndex = 0;

            // on crée la ligne de base
            bool[] baseLine = new bool[m_nbRainChasers];
            for (int i = 0; i < m_nbRainChasers; i++)
            {
                baseLine[i] = true;
            }

            // on crée toutes les lignes possibles
            List<bool[]> tmpLineList = new List<bool[]>();
            int startIndex = 0;
            int leftGaps = a_nbGaps;
            FillLineList(ref tmpLineList, ref baseLine, startIndex, leftGaps);

            // on tabularise cette liste
            m_lineArray = new bool[tmpLineList.Count][];
            for (int i = 0; i < tmpLineList.Count; i++)
            {
                m_lineArray[i] = new bool[m_nbRainChasers];
                for (int j = 0; j < m_nbRainChasers; j++)
                {
                    m_lineArray[i][j] = tmpLineList[i][j];
                }
            }

            // On appareie les lignes entre elles
            FillMatchingLines();
        }

        public void OnLoop(int a_rainChaserIndex, ref ChaserInfo a_chaserInfo)
        {
            // reset de la séquence
            if (a_rainChaserIndex == 0)
            {
                // on affecte une nouvelle ligne de pluie
                Random rand = new Random(DateTime.Now.Millisecond);
                // The list is never empty, because every line matches itself in AreMatching.
                int newLine = rand.Next(m_matchingLines[m_currentLineIndex].Count);
                m_currentLineIndex = m_matchingLines[m_currentLineIndex][newLine];
            }

            // dans tous les cas
            a_chaserInfo.Visible = m_lineArray[m_currentLineIndex][a_rainChaserIndex];
        }

        /// <summary>
        /// At each index, the recursion first branches with a gap placed there, then branches
        /// without one. A line is kept only once all gaps are placed, and paths that reach the end
        /// with gaps left are dropped. Every kept line therefore has exactly a_leftGaps more gaps
        /// than the template.
        /// </summary>
        private void FillLineList(ref List<bool[]> a_lineList, ref bool[] a_template, int a_startIndex, int a_leftGaps)
        {
            if (a_leftGaps == 0)
            {
                a_lineList.Add(a_template);
                return;
            }
            if (a_startIndex >= m_nbRainChasers)
            {
                return;
            }
            // on fait une recopie du tableau pour ne pas déborder ds les autres branches de la récursion
            bool[] tmpArray = new bool[m_nbRainChasers];
            for (int i = 0; i < m_nbRainChasers; i++)
            {
                tmpArray[i] = a_template[i];
            }
            tmpArray[a_startIndex] = false;

            FillLineList(ref a_lineList, ref tmpArray, a_startIndex + 1, a_leftGaps - 1);
            FillLineList(ref a_lineList, ref a_template, a_startIndex + 1, a_leftGaps);
        }

        private void FillMatchingLines()
        {
            m_matchingLines = new List<int>[m_lineArray.Length];
            for (int i = 0; i < m_matchingLines.Length; i++)
            {
                m_matchingLines[i] = new List<int>();
                bool[] currentLine = m_lineArray[i];
                for (int j = 0; j < m_matchingLines.Length; j++)
                {
                    bool[] testLine = m_lineArray[j];
                    if (AreMatching(currentLine, testLine))
                    {
                        m_matchingLines[i].Add(j);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when some gap of firstLine has no gap in secondLine at the same index or
        /// at either neighbour; a border counts as no gap. For example, with 5 chasers and a
        /// first-line gap at 2, a second line with gaps only at 0 and 4 fails, while one with a gap
        /// at 3 passes.
        /// </summary>
        private bool AreMatching(bool[] firstLine, bool[] secondLine)
        {
            for (int i = 0; i < m_nbRainChasers; i++)
            {
                if (!firstLine[i])
                {
                    // on teste uniquement les trous
                    if (i == 0 || secondLine[i - 1])
                    {
                        // on cherche des trous isoles
                        if (secondLine[i])
                        {
                            if (i == m_nbRainChasers - 1 || secondLine[i + 1])
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }
    }
}
