/*
 * Shared screen positions for menus and screens. The values are static and writable, so a change
 * affects every user, such as the main menu layouter built in the pause menu.
 */
using Microsoft.Xna.Framework;


namespace Bomber
{
    public static class BomberLayoutPosition
    {
        #region Public fields

        public static Vector2 MainMenuPos = new Vector2(678.39996f, 72.00f);
        public static Vector2 NextPos = new Vector2(1024.00f, 475.20f);
        public static Vector2 OptionMenuPos = new Vector2(640.00f, 180.00f);
        public static Vector2 EndDemoMenuPos = new Vector2(832, 467.99997f);
        public static Vector2 PauseMenuPos = new Vector2(384.00f, 216.00002f);
        public static Vector2 LevelSelectScreenPos = new Vector2(128, 144);
        #endregion
    }
}
