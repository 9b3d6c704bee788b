/*
 * Declares EFlopwardsStatus: five named values, then Count, whose value 5 equals the number of
 * values before it.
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
    public enum EFlopwardsStatus
    { 
        JunkyardMaster,
        Casualties,
        EmptyTank,
        SoClose,
        Noob,
        Count
    }
}
