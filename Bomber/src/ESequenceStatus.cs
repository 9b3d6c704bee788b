/*
 * Declares ESequenceStatus with two values, Trial and Game; Trial is zero, the default of an unset
 * field.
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
    public enum ESequenceStatus
    {
        Trial,
        Game
    }
}
