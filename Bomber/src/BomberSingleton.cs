/*
 * Holds the game's single shared rewards manager and flopwards manager, which Initialize creates
 * and initializes together and the two properties hand out.
 */
using Base;
using Microsoft.Xna.Framework.Content;

namespace Bomber
{
    public static class BomberSingleton
    {
        //BomberRewardsManager
        private static BomberRewardsManager ms_bomberRewardsManager;
        private static BomberFlopwardsManager ms_bomberFlopwardsManager;

        //-------------------------------------------
        public static void Initialize(ScreenManager a_screenManager, ContentManager a_content)
        {
            // Initialize must run before either property is read, because until then both return
            // null; a second call replaces both managers with new instances.
            ms_bomberRewardsManager = new BomberRewardsManager();
            ms_bomberRewardsManager.Initialize(a_screenManager, a_content);

            ms_bomberFlopwardsManager = new BomberFlopwardsManager();
            ms_bomberFlopwardsManager.Initialize(a_screenManager, a_content);
        }

        public static BomberRewardsManager RewardsManager
        {
            get
            {
                return ms_bomberRewardsManager;
            }
        }

        public static BomberFlopwardsManager FlopwardsManager
        {
            get
            {
                return ms_bomberFlopwardsManager;
            }
        }
    }
}
