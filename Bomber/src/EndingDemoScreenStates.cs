using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using BomberDataTypes;
using Microsoft.Xna.Framework.GamerServices;

namespace Bomber
{
    /// <summary>
    /// The player's choice on the screen shown when the demo ends.
    /// </summary>
    public enum EndingDemoScreenStates
    {
        Buy,
        DoNotBuy,
        Neutral
    }
}
