/*
 * Shared Random source for integer draws across the game.
 */
using System;

namespace BrataRen.MergeDragons
{
    public static class Globals
    {
        static readonly Random s_random = new Random();

        /// <summary>
        /// min included, max excluded.
        /// </summary>
        public static int RandomInt(int min, int max)
        {
            // Equal min and max give min; min above max throws ArgumentOutOfRangeException.
            return s_random.Next(min, max);
        }
    }
}
