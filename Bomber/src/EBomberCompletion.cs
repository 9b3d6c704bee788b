/*
 * Declares EBomberCompletion with three values; Default comes first, so a zero-initialised field
 * of this type reads as Default.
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
    public enum EBomberCompletion
    {
        Default,
        Level1,
        LeaveMission
    }
}
