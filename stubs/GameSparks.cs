// Stand-in for the game's backend server (GameSparks): there is none here, so it is never available.
namespace GameSparks.Core
{
    public static class GS
    {
        public static bool Available { get { return false; } }
    }
}
