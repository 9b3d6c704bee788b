/*
 * Builds a scrolling panel that shows a table of high scores, either local or online depending on
 * the score mode given at construction. The constructor stores one font and the settings, then
 * calls BuildHighscoreTexts, which queries the Highscores2 storage singleton and adds a title
 * line, a column header row and a list panel. The list panel holds one row panel per score, whose
 * text and rank controls sit at fixed x columns under the header labels. The list panel is kept in
 * a field so that a rebuild replaces it instead of stacking a second one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Highscores2;
using Controls;
namespace Bomber
{
    public class HighScorePanel : ScrollingPanelControl
    {
        /// <summary>
        /// Holds the list panel currently added as a child, so a rebuild can remove it before
        /// adding its replacement.
        /// </summary>
        Control resultListControl;

        // fonts
        SpriteFont titleFont = null;
        SpriteFont headerFont = null;
        SpriteFont detailFont = null;
        /// <summary>
        /// Scale applied to every TextControl this panel creates.
        /// </summary>
        float m_fontScale = 1.0f;
        /// <summary>
        /// Passed to each RankDisplay so it can load its content.
        /// </summary>
        ContentManager m_content;
        private PlayerIndex m_playerIndex;
        /// <summary>
        /// Selects which storage query BuildHighscoreTexts runs and which title it shows.
        /// </summary>
        private EScoreMode m_scoreMode;

        public HighScorePanel(
                     GraphicsDevice a_graphicsDevice,
                     ContentManager content,
                     SpriteFont a_font,
                     PlayerIndex a_playerIndex,
                     EScoreMode a_scoreMode,
                     float a_fontScale
            )
            : base(a_graphicsDevice)
        {
            // The single supplied font serves the title, header and detail text alike.
            titleFont = a_font;
            headerFont = a_font;
            detailFont = a_font;
            m_fontScale = a_fontScale;

            m_content = content;
            m_playerIndex = a_playerIndex;
            m_scoreMode = a_scoreMode;
            // Builds the whole panel at once, so every field above must be set before this call.
            BuildHighscoreTexts();
        }

        void BuildHighscoreTexts()
        {
            Highscores2.Highscore[] highscores = null;
            string hstitle = "";
            // Each case queries with five null arguments and caps the count at that mode's
            // per-gametype maximum from Storage, and the same maximum appears in the title.
            switch (m_scoreMode)
            {

                case EScoreMode.LocalScores:
                    highscores = Highscores2.Storage.Instance.QueryLocalHighscores(
                                        null,
                                        null,
                                        null,
                                        null,
                                        null,
                                        Storage.MaxHighscoresPerGametypeLocal);
                    hstitle = "Local Top " + Storage.MaxHighscoresPerGametypeLocal + " scores";
                    break;
                case EScoreMode.OnlineScores:
                    highscores = Highscores2.Storage.Instance.QueryOnlineHighscores(
                                        null,
                                        null,
                                        null,
                                        null,
                                        null,
                                        Storage.MaxHighscoresPerGametypeOnline);

                    hstitle = "Online Top " + Storage.MaxHighscoresPerGametypeOnline + " scores";
                    break;
            }
            AddChild(new TextControl(hstitle, headerFont, Color.White, new Vector2(185, 95), m_fontScale));
            AddChild(CreateHeaderControl());
            // Row i is drawn at y = 210 + 75 * i, so the first row sits at 210 and the third at
            // 360, below the header at 150.
            const int highscoreVSpacing = 75;
            PanelControl resultsList = new PanelControl();
            for (int i = 0; i < highscores.Length; i++)
            {
                Highscore score = highscores[i];
                PanelControl resultControl = new PanelControl();

                // The position label is one-based, so index 0 shows "1".
                resultControl.AddChild(new TextControl()
                {
                    Text = (i + 1).ToString(),
                    Font = detailFont,
                    Color = Color.White,
                    Position = new Vector2(120, 210 + highscoreVSpacing * i),
                    FontScale = m_fontScale
                });
                resultControl.AddChild(new TextControl()
                {
                    Text = score.Gamertag,
                    Font = detailFont,
                    Color = Color.YellowGreen,
                    Position = new Vector2(155, 210 + highscoreVSpacing * i),
                    FontScale = m_fontScale
                });
                // Completion is shown under the "Level" header.
                resultControl.AddChild(new TextControl()
                {
                    Text = score.Completion.ToString(),
                    Font = detailFont,
                    Color = Color.White,
                    Position = new Vector2(445, 210 + highscoreVSpacing * i),
                    FontScale = m_fontScale
                });

                // The rank column draws a RankDisplay built from the raw score at half scale
                // rather than text.
                resultControl.AddChild(new RankControl()
                {
                    CurrentRankDisplay = new RankDisplay(m_content, score.Score),
                    Position = new Vector2(520, 210 + highscoreVSpacing * i),
                    Scale = 0.5f
                });
                // Duration is shown under the "Score" header, formatted with spaces between groups
                // of three digits, so 1234567 becomes "1 234 567".
                resultControl.AddChild(new TextControl()
                {
                    Text = score.Duration.ToString("### ### ##0"),
                    Font = detailFont,
                    Color = Color.White,
                    Position = new Vector2(800, 210 + highscoreVSpacing * i),
                    FontScale = m_fontScale
                });
                // Uses the current culture's short date format.
                resultControl.AddChild(new TextControl()
                {
                    Text = score.Date.ToShortDateString(),
                    Font = detailFont,
                    Color = Color.YellowGreen,
                    Position = new Vector2(1010, 210 + highscoreVSpacing * i),
                    FontScale = m_fontScale
                });
                resultsList.AddChild(resultControl);

            }
            // On the first build the field is null and nothing is removed; on later builds the old
            // list goes first so rows are not duplicated.
            if (resultListControl != null)
            {
                this.RemoveChild(resultListControl);
            }
            resultListControl = resultsList;
            AddChild(resultListControl);
        }
        /// <summary>
        /// Builds the column labels at y 150; their x positions track the row columns in
        /// BuildHighscoreTexts, so moving a column means changing both places.
        /// </summary>
        protected Control CreateHeaderControl()
        {
            PanelControl header = new PanelControl();
            // A blank label stands over the position number column, which has no title.
            header.AddChild(new TextControl(" ", headerFont, Color.White, new Vector2(140, 150), m_fontScale));
            header.AddChild(new TextControl("Gamer", headerFont, Color.YellowGreen, new Vector2(155, 150), m_fontScale));
            header.AddChild(new TextControl("Level", headerFont, Color.White, new Vector2(430, 150), m_fontScale));
            header.AddChild(new TextControl("Rank", headerFont, Color.YellowGreen, new Vector2(580, 150), m_fontScale));
            header.AddChild(new TextControl("Score", headerFont, Color.White, new Vector2(800, 150), m_fontScale));
            header.AddChild(new TextControl("Date", headerFont, Color.YellowGreen, new Vector2(1010, 150), m_fontScale));
            return header;
        }
    }



}
