using System;

namespace BrataRen.MergeDragons
{
    /// <summary>
    /// The chalice granter's A/B test data, kept as text in the database.
    /// </summary>
    public static class ChaliceTestManager
    {
        const string k_chaliceDataKey = "sttg/chalicedata";

        public static void SetChaliceData(object value)
        {
            GGServices.GetDB().SetString(k_chaliceDataKey, Convert.ToString(value));
        }

        public static string GetChaliceData()
        {
            return GGServices.GetDB().GetString(k_chaliceDataKey, null);
        }
    }
}
