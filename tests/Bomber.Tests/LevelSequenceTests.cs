/*
 * Reads the level sequence XML straight from the source tree's Bomber/Content folder and checks
 * three things. It checks the step layout of each sequence, the bombers' flight paths in the main
 * sequence, and that every texture named in either sequence exists as a PNG.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Bomber.Tests
{
    /// <summary>
    /// The level sequences as written in Content/xml: their shape, the bomber paths and every asset name they give.
    /// </summary>
    public class LevelSequenceTests
    {
        /// <summary>
        /// The search climbs parent directories from the test binaries' folder until it reaches the
        /// one holding Bomber.sln, the repository root.
        /// </summary>
        static string ContentDir()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Bomber.sln")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "Bomber", "Content");
        }

        /// <summary>
        /// Each Item under Root/Asset is one step, in document order, and its Type attribute names
        /// the parameter class for that step.
        /// </summary>
        static XElement[] Steps(string a_name)
        {
            return XDocument.Load(Path.Combine(ContentDir(), "xml", a_name + ".xml")).Root.Element("Asset").Elements("Item").ToArray();
        }

        [Theory]
        [InlineData("gameSequence", 32, "VictoryParams")]
        [InlineData("trialSequence", 3, "TrialVictoryParams")]
        public void EachMissionIsABriefingThenALevelAndTheLastStepEndsTheSequence(string a_name, int a_missions, string a_last)
        {
            XElement[] steps = Steps(a_name);
            // The main sequence has 32 missions, giving 2 × 32 + 1 = 65 steps. Mission n's
            // briefing sits at index 2(n−1) and its level at the index after it, so mission 32
            // uses indices 62 and 63, and 64 is the final step.
            Assert.Equal(2 * a_missions + 1, steps.Length);
            for (int n = 1; n <= a_missions; n++)
            {
                Assert.Equal("BomberDataTypes.TutorialParams", (string)steps[2 * (n - 1)].Attribute("Type"));
                Assert.Equal("BomberDataTypes.GameplayParams", (string)steps[2 * (n - 1) + 1].Attribute("Type"));
            }
            Assert.Equal("BomberDataTypes." + a_last, (string)steps.Last().Attribute("Type"));
        }

        [Fact]
        public void BombersTurnBackInsideTheViewAndBombsFlyTheirWay()
        {
            XElement[] levels = Steps("gameSequence").Where(s => (string)s.Attribute("Type") == "BomberDataTypes.GameplayParams").ToArray();
            string[] kinds = levels.Select(l => (string)l.Descendants("MyBomberParams").Single().Element("MyPositionUpdaterParams").Attribute("Type")).ToArray();
            // Across all the levels, the bombers use exactly three position-updater types.
            Assert.Equal(3, kinds.Distinct().Count());
            Assert.Contains(levels, l => l.Descendants("Item").Any(i => (string)i.Attribute("Type") == "BomberDataTypes.FatMustacheParams"));
            foreach (XElement level in levels)
            {
                XElement path = level.Descendants("MyBomberParams").Single().Element("MyPositionUpdaterParams");
                // Limit1 and Limit2 are space-separated vectors, and the first component is x.
                float x1 = float.Parse(path.Element("Limit1").Value.Split(' ')[0]);
                float x2 = float.Parse(path.Element("Limit2").Value.Split(' ')[0]);
                // BombManager gives a bomb the bomber's signed speed along Limit1->Limit2, so Limit1 must be the left end.
                Assert.True(x1 < x2 && x1 >= 160 && x2 + 64 <= 1120);
                Assert.Equal("true", path.Element("BiDir").Value);
            }
        }

        [Fact]
        public void EveryTextureTheSequencesNameIsShipped()
        {
            // Only leaf elements are checked, so a parent whose concatenated text happens to start
            // with "textures/" is not counted twice.
            string[] names = new[] { "gameSequence", "trialSequence" }.SelectMany(Steps).SelectMany(s => s.Descendants())
                .Where(e => !e.HasElements && e.Value.StartsWith("textures/")).Select(e => e.Value).Distinct().ToArray();
            // This guards against the filter matching nothing, in which case the Assert.All below
            // would pass vacuously.
            Assert.NotEmpty(names);
            Assert.All(names, n => Assert.True(File.Exists(Path.Combine(ContentDir(), n + ".png")), n));
        }
    }
}
