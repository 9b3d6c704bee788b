/*
 * Supplies the game's storage subclass and fills the online highscore table with a fixed set of
 * named entries. Attach hands the base class a factory lambda, so the shared attach logic builds a
 * BomberStorage rather than a plain Storage. LoadDefaultOnlineScores then gives every name the
 * same date and a score and rank number that fall with its position in the array.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Highscores2;

namespace Bomber
{
    public class BomberStorage : Storage
    {
        public static Storage Attach(Game game, bool autosave)
        {
            // The lambda is only a factory: the base class decides when, and whether, to call it.
            return Storage.AttachInternal(game, autosave, () => { return new BomberStorage(); });
        }

        protected override void LoadDefaultOnlineScores()
        {
            Highscore   highscore;
            DateTime    date = new DateTime(2011, 4, 1, 12, 34, 56);
            string[]    names = new string[] {"CaldaVel", "- Bunker Foxie -", "- Gen.Douschesak -", "- Platformance -", "- CastlePain -", 
                                            "- HardcoreKnight -", "- Princess Pink -", "- ArmyN00b -", "- Evil NOObz0r -", "- BomberMan -", 
                                            "- PappyPilot -", "- L33TSoldiah -", "- Gr33nB3R3T -", "- Fun Game -", "- I luv Fox1e -",
                                            "- AmJack -", "- BoussZeCat -", "- F4tMUst4che -", "- PrivateRhino -", "- luvXBLIGxxx -",
                                            "- BlackSimba -", "- PeaceAndLove -", "- TanksRus -", "- Ramb0X x -", "- Hostage Killer -",
                                            "- lameDUCK -", "- SuckyPunch -", "- bUnKeRbUsTeR -", "- SirYESSir -", "- XNA -", "- izDaBomb -",
                                            "- SuperToffu -", "- StinkyBilly -", "- BoumBoum -"};
            // Additions happen under the same lock other code may take on onlineHighscores, so
            // they do not interleave with those uses.
            lock(onlineHighscores)
            {
                for(int i=0; i<names.Length; i++)
                {		                           	
                    // With 34 names, i = 0 gives score 34 * 5000 = 170000 and sixth argument
                    // (int)(34 * 0.15) + 1 = 6. The last name, i = 33, gives 5000 and (int)0.15 +
                    // 1 = 1.
                    highscore = new Highscore(date, names[i], "", 0, (names.Length - i) * 5000, (int)((names.Length - i) * 0.15f) + 1, "");
                    onlineHighscores.Add(highscore);
                }
            }
        }
    }
}
