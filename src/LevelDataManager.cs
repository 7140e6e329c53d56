using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The stars earned per level and the dragon power per camp.
/// </summary>
public static class LevelDataManager
{
    public static Dictionary<string, int> s_starsPerLevel = new Dictionary<string, int>();
    public static Dictionary<string, int> s_dragonPowerPerCamp = new Dictionary<string, int>();

    public static int TotalStarsEarned { get { return s_starsPerLevel.Values.Sum(); } }

    public static int GetTotalDragonPowerInAllCamps()
    {
        return s_dragonPowerPerCamp.Values.Sum();
    }
}
