/*
 * Every property rereads GGServices.GetDB() on each access, so nothing is cached; an absent key
 * gives 0, false or, for timestamps, null.
 */
using System.Globalization;
using BrataRen.Framework.Services.Database;
using BrataRen.MergeDragons;

/// <summary>
/// The player's purchase and play metrics, read from the database.
/// </summary>
public static class InnerMetrics
{
    /// <summary>
    /// Dollars are stored as text and parsed with the invariant culture, so "12.5" reads as 12.5 in
    /// any locale; non-numeric text throws FormatException.
    /// </summary>
    public static float DollarsSpent { get { return float.Parse(GGServices.GetDB().GetString("innermetrics/dollarsspent", "0"), CultureInfo.InvariantCulture); } }
    public static int NumPurchasesMade { get { return GGServices.GetDB().GetInt("innermetrics/numpurchasesmade", 0); } }
    public static TimeStamp MostRecentSpend { get { return GetTimeStamp("innermetrics/mostrecentspend"); } }
    public static bool HasEverFailedIapVerification { get { return GGServices.GetDB().GetBool("innermetrics/failediapverification", false); } }
    public static int GemsSpent { get { return GGServices.GetDB().GetInt("innermetrics/gemsspent", 0); } }
    public static int GemsPurchased { get { return GGServices.GetDB().GetInt("innermetrics/gemspurchased", 0); } }
    public static TimeStamp FirstSession { get { return GetTimeStamp("innermetrics/firstsession"); } }

    /// <summary>
    /// Stored as seconds; null when absent.
    /// </summary>
    static TimeStamp GetTimeStamp(string key)
    {
        IDataStore db = GGServices.GetDB();
        // The seconds come back through GetInt, so they are read as an int and widened to the
        // TimeStamp's long.
        return db.HasKey(key) ? new TimeStamp(db.GetInt(key, 0)) : null;
    }
}
