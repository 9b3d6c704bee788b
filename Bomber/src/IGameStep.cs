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
    /// One step of the game sequence, run for the controlling player.
    /// </summary>
    public interface IGameStep
    {
        void Run(Base.ScreenManager a_screenManager, PlayerIndex a_controllingPlayer);
    }
}
