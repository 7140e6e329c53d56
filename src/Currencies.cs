using System.Collections.Generic;

/// <summary>
/// The player's currencies. Energy is the chalice: one unit comes every k_energyEveryNSeconds up
/// to its cap.
/// </summary>
public static class Currencies
{
    public const int k_energyEveryNSeconds = 300;

    public static Dictionary<CurrencyID, int> CurrencyAmounts = new Dictionary<CurrencyID, int> { { CurrencyID.Energy, 0 }, { CurrencyID.Premium, 0 } };
    public static Dictionary<CurrencyID, int> CurrencyCaps = new Dictionary<CurrencyID, int> { { CurrencyID.Energy, 100 }, { CurrencyID.Premium, int.MaxValue } };

    /// <summary>
    /// When the next energy unit comes; null when none is on its way.
    /// </summary>
    public static TimeStamp s_nextEnergyTime;

    public static int GetCurrencyAmount(CurrencyID id)
    {
        return CurrencyAmounts[id];
    }
}
