/*
 * Declares EGameStatus with four values; Running is first, so an unset field of this type holds
 * Running.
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
    public enum EGameStatus
    {
        Running,
        Over,
        Success,
        DemoOver
    }
}
