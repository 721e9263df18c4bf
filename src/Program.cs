namespace Flie
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (Flyf game = new Flyf())
            {
                game.Run();
            }
        }
    }
#endif
}
