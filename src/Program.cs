namespace Heavy_Payload
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main(string[] aArgs)
        {
            using (Game lGame = new Game())
            {
                lGame.Run();
            }
        }
    }
}
