/*
 * Draws a rank badge and a star strip from a total star count. Every five stars raise the rank
 * across eight badge textures, and the position within the current rank selects one of five star
 * textures. GetRank and getStarTextureIndex both work from nbStars - 1, so a count of 1 is the
 * first star of the lowest rank. A count of 0 gives star index -1, which Draw handles by showing
 * the badge alone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace Bomber
{
	public class RankDisplay
	{
		public static int ms_nbStarsByRank = 5;
		/// <summary>
		/// Gives 36: at 36 stars GetRank yields (35)/5 = 7, the last badge, and the star index is
		/// 35 % 35 = 0, so one star.
		/// </summary>
		public static int ms_maxNbStars = (7 * ms_nbStarsByRank) + 1; // nb stars is 1 to (nbRank * nbStar)

		int m_nbStars;
		Texture2D[] m_rankBadgesTextures;
		Texture2D[] m_starsTextures;

		public RankDisplay(ContentManager content, int a_nbStars)
		{
			// Badges are indexed by the integer GetRank returns, so their order must follow
			// increasing star counts.
			m_rankBadgesTextures = new Texture2D[8];
			m_rankBadgesTextures[0] = content.Load<Texture2D>("textures/frontend/ranks_rookie");
			m_rankBadgesTextures[1] = content.Load<Texture2D>("textures/frontend/ranks_corporal");
			m_rankBadgesTextures[2] = content.Load<Texture2D>("textures/frontend/ranks_sergeant");
			m_rankBadgesTextures[3] = content.Load<Texture2D>("textures/frontend/ranks_lieutenant");
			m_rankBadgesTextures[4] = content.Load<Texture2D>("textures/frontend/ranks_major");
			m_rankBadgesTextures[5] = content.Load<Texture2D>("textures/frontend/ranks_colonel");
			m_rankBadgesTextures[6] = content.Load<Texture2D>("textures/frontend/ranks_general");
			m_rankBadgesTextures[7] = content.Load<Texture2D>("textures/frontend/ranks_marshal");

			m_starsTextures = new Texture2D[5];
			m_starsTextures[0] = content.Load<Texture2D>("textures/frontend/ranks_stars_01");
			m_starsTextures[1] = content.Load<Texture2D>("textures/frontend/ranks_stars_02");
			m_starsTextures[2] = content.Load<Texture2D>("textures/frontend/ranks_stars_03");
			m_starsTextures[3] = content.Load<Texture2D>("textures/frontend/ranks_stars_04");
			m_starsTextures[4] = content.Load<Texture2D>("textures/frontend/ranks_stars_05");

			m_nbStars = a_nbStars;
		}

		// accessors
		public int NbStars
		{
			set { m_nbStars = value; }
			get { return m_nbStars; }
		}

		// rank style
		int getRankTextureIndex()
		{
			return (int)(RankDisplay.GetRank(m_nbStars));
		}

		// stars style
		public int getStarTextureIndex()
		{
			int starIndex;
			if (getRankTextureIndex() == 0)
			{
				// if 1 star, then star texture index is 0
				starIndex = m_nbStars - 1;
			}
			else
			{
				// Subtracts the lower ranks' stars: 7 stars gives rank 1 and 6 % 5 = 1, the second
				// star; 15 gives rank 2 and 14 % 10 = 4, the fifth star.
				starIndex = (m_nbStars -1) % (getRankTextureIndex() * ms_nbStarsByRank);
			}
			return starIndex;
		}

		// methods
		public Vector2 GetTextureSize()
		{
			// Only the current badge texture is measured; the star strip is not included.
			Texture2D tex = m_rankBadgesTextures[getRankTextureIndex()];

			return new Vector2(tex.Width, tex.Height);
		}

		public static ERank GetRank(int a_nbStars)
		{
			ERank rank;
			int nbStarForRank;
			// (nbStars - 1) >= 0, so division is an integer division
			nbStarForRank = (a_nbStars - 1)/ms_nbStarsByRank;

			rank = ((ERank)(nbStarForRank));

			return rank;
		}
		
		// draw
		public void Draw(SmartSpriteBatch a_smartSpriteBatch,
			Vector2 a_screenPosition,
			float a_scale,
			Color a_color)
		{
			// first display badge rank
			a_smartSpriteBatch.ScaledDraw(m_rankBadgesTextures[getRankTextureIndex()],
				a_screenPosition,
				null,
				a_color,
				0f,
				Vector2.Zero,
				new Vector2(a_scale, a_scale),
				SpriteEffects.None,
				0.0f);

			// then display stars
			Vector2 starPosition = new Vector2(60.0f * a_scale, 30.0f * a_scale);
			int indexStarTexture = getStarTextureIndex();
			// A negative index comes only from a count below 1; in that case only the badge is
			// drawn.
			if (indexStarTexture >= 0)
			{
				a_smartSpriteBatch.ScaledDraw(m_starsTextures[indexStarTexture],
					a_screenPosition + starPosition,
					null,
					a_color,
					0f,
					Vector2.Zero,
					new Vector2(a_scale, a_scale),
					SpriteEffects.None,
					0.0f);
			}
		}
	}
}
