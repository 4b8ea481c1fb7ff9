namespace Book_of_Biblets
{
    /// <summary>
    /// Entry point; the using block disposes the game and its graphics resources after Run returns.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (BOBGame game = new BOBGame())
            {
                game.Run();
            }
        }
    }
}
