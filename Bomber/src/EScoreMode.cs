/*
 * Declares EScoreMode with two values, LocalScores and OnlineScores; LocalScores is zero and so
 * the default.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using BomberDataTypes;
using Microsoft.Xna.Framework.GamerServices;

namespace Bomber
{
    public enum EScoreMode
    {
        LocalScores,
        OnlineScores
    }
}
