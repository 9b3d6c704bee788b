namespace Bomber
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Disposing the game releases its graphics and content resources when Run returns.
            using (BomberGameStateManagementGame game = new BomberGameStateManagementGame())
            {
                game.Run();
            }
        }
    }
}
