/*
 * Declares ERank: eight ranks from Rookie (0) to Marshal (7), then Count, whose value 8 equals the
 * number of ranks before it.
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
    public enum ERank
    {
        Rookie,
        Corporal,
        Sergeant,
        Lieutenant,
        Major,
        Colonel,
        General,
        Marshal,
        Count
    }
}
