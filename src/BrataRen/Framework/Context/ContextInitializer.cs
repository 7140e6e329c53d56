namespace BrataRen.Framework.Context
{
    public static class ContextInitializer
    {
        /// <summary>
        /// Starts a fresh context holding the defaults that the services read.
        /// </summary>
        public static void Initialize()
        {
            Context.Reset();
            Context.GetInstance().PutData("Context_GameBackend", "gameBackendAdapter", "Gamesparks", true);
        }
    }
}
