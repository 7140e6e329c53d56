/*
 * The constructor builds a GET URL from the config and the player's ID, then returns at once while
 * a thread-pool task fetches the JSON answer. On success the task stores test_key and variant_key
 * in the given database, then sets ConfigABTestUtil's config map and database, which its getters
 * read. Both callbacks run on a thread-pool thread, not the caller's.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.UserService;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BrataRen.Framework.ConfigABTest
{
    /// <summary>
    /// Fetches the player's A/B test variant as soon as it is made, and answers only through the
    /// callbacks.
    /// </summary>
    public class ConfigABTestProvider
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public ConfigABTestProvider(ConfigABTestConfig config, IUserService userService, IDataStore db, Action onSuccess, Action<Exception> onFail)
        {
            // A null user ID or config value makes EscapeDataString throw here, in the
            // constructor, so no task starts and neither callback runs.
            string url = config.abtestEP
                + "?app_id=" + Uri.EscapeDataString(config.appId)
                + "&platform=" + Uri.EscapeDataString(config.platformId)
                + "&app_version=" + Uri.EscapeDataString(config.appVersion)
                + "&user_id=" + Uri.EscapeDataString(userService.GetUserID());

            Task.Run(async () =>
            {
                try
                {
                    JObject answer = JObject.Parse(await s_client.GetStringAsync(url));
                    db.SetString(ConfigABTestUtil.k_testKey, (string)answer["test_key"]);
                    db.SetString(ConfigABTestUtil.k_variantKey, (string)answer["variant_key"]);
                    // Both keys are already written by this point, so an answer with no config
                    // leaves them stored while onFail runs.
                    ConfigABTestUtil.ConfigData = answer["config"].ToObject<Dictionary<string, object>>();
                    ConfigABTestUtil.multiBackendDatabase = db;
                    Debug.Log("[ABTest] Test " + answer["test_key"] + ", variant " + answer["variant_key"]);
                }
                catch (Exception e)
                {
                    Debug.Log("[ABTest] Fetch failed: " + e.Message);
                    onFail(e);
                    return;
                }
                onSuccess();
            });
        }
    }
}
