using System.Collections.Generic;
using BrataRen.Framework.Services.Database;

namespace BrataRen.Framework.ConfigABTest
{
    /// <summary>
    /// The A/B test answer: its config map, and the test and variant keys kept in the database.
    /// </summary>
    public static class ConfigABTestUtil
    {
        public const string k_testKey = "abtest/testkey";
        public const string k_variantKey = "abtest/variantkey";

        public static Dictionary<string, object> ConfigData;
        public static IDataStore multiBackendDatabase;

        public static string GetABTestKey()
        {
            return multiBackendDatabase.GetString(k_testKey, null);
        }

        public static string GetABTestVariantKey()
        {
            return multiBackendDatabase.GetString(k_variantKey, null);
        }
    }
}
