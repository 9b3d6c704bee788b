/*
 * Declares ERewardStatus: six named values, then Count, which holds 6, the number of values
 * declared before it.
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
    public enum ERewardStatus
    { 
        WarHero,
        General,
        Marshal,
        MustacheTrimer,
        BornLeader,
        BomberMan,
        Count
    }
}
