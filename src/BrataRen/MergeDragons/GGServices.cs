/*
 * Boots the game's service layer and applies remote A/B config. Init builds the providers and
 * registers them in ServiceLocator by lookup type, then loads feature settings. On a first run it
 * starts an A/B request whose OnABSuccess or OnABFail callback writes the results. On later runs
 * it re-reads the values OnABSuccess persisted in the DB and copies each into the "mdsettingsctx"
 * context. The static getters all resolve through ServiceLocator, so they work only after Init has
 * called Boot. _abTestLoaded and _abTestIsLoading let callers poll whether the first-run request
 * has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrataRen.Framework.PushNotification;
using BrataRen.Framework.Context;
using BrataRen.Framework.ConfigABTest;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.UserService;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using BrataRen.Framework.Services.Analytics;
using BrataRen.Framework.Services.Advertising;

namespace BrataRen.MergeDragons {
    public static class GGServices {
        /// <summary>
        /// Must run before any getter below or any GGNotifications call, since those all resolve
        /// services through ServiceLocator.
        /// </summary>
        public static void Init() {
            // Cleared before any request starts; only OnABSuccess and OnABFail set it back to
            // true.
            _abTestLoaded = false;

            ContextInitializer.Initialize();

            // initialize services
            IDataStore db = new MultiBackendDatabase(new PlayerPrefsDB());
            IUserService userService = new UserProvider();
            // Captured before RegisterProvider(db) so that an id change made by registration or
            // the A/B step can be detected near the end of Init.
            string originalUserId = userService.GetUserID();
            userService.RegisterProvider(db);

            // Requests A/B test data only, with an empty config endpoint and the running app's
            // version.
            var configABTestConfig = new ConfigABTestConfig
            {
                requestType = RequestType.ABTEST_ONLY,
                configEP = "",
                abtestEP = Environment.GetEnvironmentVariable("ABTEST_EP") ?? "https://ab.abtest.example",
                appVersion = Application.version,
                appId = "YOUR_AB_TEST_APP_ID",
                platformId = "android"
            };

            // Created before the locator boots, so the ad adapter below receives this instance
            // directly rather than looking it up.
            AnalyticsService analyticsService = new AnalyticsService(null);
            DummyAndroidAdAdapter adAdapter = new DummyAndroidAdAdapter();

            // Preamptively wire analytics and ads before any other code executes
            adAdapter.RegisterProvider(analyticsService);

            // The keys are the types the getters ask for. AnalyticsService is registered under its
            // concrete type, so GetAnalytics must look it up by that type and not by IAnalytics.
            var services = new Dictionary<Type, IProvider> {
                { typeof(IDataStore), db },
                { typeof(IUserService), userService },
                { typeof(AnalyticsService), analyticsService },
                { typeof(IFacebook), new FacebookAdapterService( new string[] { "public_profile", "user_friends" }) },
                { typeof(IBundleManager), new BundleManager() },
                { typeof(ITimerManager), new TimerManager() },
                { typeof(IStatsManager), new StatsManager() },
                { typeof(IGameBackendService), new GameBackendService() },
                { typeof(IPushNotification), PushNotificationService.GetPlatformService() },
                { typeof(IAdvertising), adAdapter}
            };
            // Before this point only local variables are usable; after it GetDB, GetBundleManager
            // and the other getters resolve.
            ServiceLocator.Boot(services);

            // Runs before the A/B branch, so both paths see the DB after this launch step.
            GGCloudSaveFix.OnLaunch(db);

            // Decides between requesting fresh A/B data and replaying the values stored by an
            // earlier OnABSuccess.
            if (isFirstRun()) {
                // Set before the provider is constructed, so a callback that fires during
                // construction resets it to false and is not overwritten afterwards.
                _abTestIsLoading = true;
                // The provider delivers its result only through the two callbacks.
                new ConfigABTestProvider(configABTestConfig, userService, db, OnABSuccess, OnABFail);
            } else {
                // initialize ab test util after config is loaded
                // this util is mainly used by 3rd party providers
                ConfigABTestUtil.multiBackendDatabase = db;
                // Per-event analytics config is attached only when both the test key and the
                // variant key are non-empty.
                if (!string.IsNullOrEmpty(ConfigABTestUtil.GetABTestKey()) && !string.IsNullOrEmpty(ConfigABTestUtil.GetABTestVariantKey())) {
                    // pass analytics values to be sent off every event
                    ServiceLocator.Instance.GetService<AnalyticsService>().AddConfigFromContext("test_key", ConfigABTestUtil.GetABTestKey);
                    ServiceLocator.Instance.GetService<AnalyticsService>().AddConfigFromContext("variant_key", ConfigABTestUtil.GetABTestVariantKey);
                }

                // Starter Pack
                bool enableStarterPack = GetDB().GetBool("sttg/starterpackenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/starterpackenabled", enableStarterPack, true);

                // Premium Shop
                bool enablePremiumShop = GetDB().GetBool("sttg/premiumlandenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumlandenabled", enablePremiumShop, true);

                // Local Notifications
                bool localNotif = GetDB().GetBool("sttg/localnotifenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/localnotifenabled", localNotif, true);

                // Rewarded Videos
                bool enableRewardedAds = GetDB().GetBool("sttg/rewardedenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/rewardedenabled", enableRewardedAds, true);

                // Alarm Bonus
                bool enableAlarmBonus = GetDB().GetBool("sttg/alarmbonusenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/alarmbonusenabled", enableAlarmBonus, true);

                // Retention Chests
                bool retentionChests = GetDB().GetBool("sttg/retentionchestsenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/retentionchestsenabled", retentionChests, true);

                // Initialize Quest System
                bool enableQuestSystem = GetDB().GetBool("sttg/questenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/questenabled", enableQuestSystem, true);

                // Timed Bundle Chests
                bool enableTimeBundleChests = GetDB().GetBool("sttg/timedchestbundlesenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/timedchestbundlesenabled", enableTimeBundleChests, true);

                // Second Timed Bundle Chest
                int premiumBundleChestsState = GetDB().GetInt("sttg/premiumtimedbundlecheststate", (int)PremiumBundleChestsState.Disabled);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumtimedbundlecheststate", premiumBundleChestsState, true);

                // Challenge Levels
                bool challengeLevelsEnabled = GetDB().GetBool("sttg/challengelevelsenabled", false);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/challengelevelsenabled", challengeLevelsEnabled, true);

                // New Premium Land Data
                int premiumLand2Variation = GetDB().GetInt("sttg/premiumland2state", (int)PremiumLand2State.Disabled);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumland2state", premiumLand2Variation, true);

                // New Premium Shop Test
                int premiumShop2Test = GetDB().GetInt("sttg/premiumshop2state", (int)PremiumShop2State.Disabled);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumshop2state", premiumShop2Test, true);

                // Challenge Levels New Variation
                int challengeVersion2 = GetDB().GetInt("sttg/challengeversion2", (int)ChallengeVersion2Type.DisabledGeneral);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/challengeversion2", challengeVersion2, true);

                // Dragon Sleeping Variant
                int dragonSleepingVariant = GetDB().GetInt("sttg/dragonsleepingversion", 0);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/dragonsleepingversion", dragonSleepingVariant, true);

                // Moon Bundle Merge Variant
                int moonBundleMergeVariant = GetDB().GetInt("sttg/lockedchestmerge", 0);
                Context.GetInstance().PutData("mdsettingsctx", "sttg/lockedchestmerge", moonBundleMergeVariant, true);

                Debug.Log("==================================================================OnABSuccess==02.01==> ");
                // Allocate and store initial gem amount
                int initialGemAmount = GetDB().GetInt("sttg/initialgemamount", -1);
                if (initialGemAmount != -1) {
                    Debug.Log("==================================================================OnABSuccess==02.03==> initialGemAmount:" + initialGemAmount);
                    Context.GetInstance().PutData("mdsettingsctx", "sttg/initialgemamount", initialGemAmount, true);
                    Debug.Log("==================================================================OnABSuccess==02.03==> Context.GetInstance().GetData(MDConsts.SETTINGS__CONTEXT_KEY, MDConsts.SETTINGS__KEY__INITIAL_GEM_AMOUNT):" + Context.GetInstance().GetData("mdsettingsctx", "sttg/initialgemamount"));
                }

                // ChaliceGranter server data type may exceed 255 chars, so it will be stored directly in cloud-sync context
                if (GetDB().HasKey("sttg/chalicedata"))
                    Context.GetInstance().PutData("mdsettingsctx", "sttg/chalicedata", ChaliceTestManager.GetChaliceData(), true);

                // bundles are dependent on ab test data
                GetBundleManager().RefreshBundleData();
            }

            // The event fires only when both ids are non-empty and differ. For example, "a" before
            // and "b" after sends source "a" and target "b".
            string newUserId = userService.GetUserID();
            if (!string.IsNullOrEmpty(originalUserId) && !string.IsNullOrEmpty(newUserId) && !originalUserId.Equals(newUserId)) {
                GetAnalytics().TrackEvent("user_id_sync", new Dictionary<string, string>() {
                        { "source", originalUserId },
                        { "target", newUserId },
                    });
            }

            // register fb adapter (auto login if session is active)
            GetFacebookAdapter().Initialize();

            // create fps counter (only in dev builds, usually)
            GGUtils.CreateFPSCounter();
        }

        public static IPushNotification GetPushNotification() {
            return ServiceLocator.Instance.GetService<IPushNotification>();
        }

        public static IUserService GetUserService() {
            return ServiceLocator.Instance.GetService<IUserService>();
        }

        /// <summary>
        /// GGNotifications keeps its toggle and migration flag in the store returned here.
        /// </summary>
        public static IDataStore GetDB() {
            return ServiceLocator.Instance.GetService<IDataStore>();
        }

        public static IAdvertising GetAds() {
            return ServiceLocator.Instance.GetService<IAdvertising>();
        }

        /// <summary>
        /// Returns the concrete AnalyticsService typed as IAnalytics, matching the type it was
        /// registered under.
        /// </summary>
        public static IAnalytics GetAnalytics() {
            return ServiceLocator.Instance.GetService<AnalyticsService>();
        }

        public static IFacebook GetFacebookAdapter() {
            return ServiceLocator.Instance.GetService<IFacebook>();
        }

        public static IBundleManager GetBundleManager() {
            return ServiceLocator.Instance.GetService<IBundleManager>();
        }

        public static ITimerManager GetTimerManager() {
            return ServiceLocator.Instance.GetService<ITimerManager>();
        }

        public static IStatsManager GetStatsManager() {
            return ServiceLocator.Instance.GetService<IStatsManager>();
        }

        public static IGameBackendService GetGameBackendService() {
            return ServiceLocator.Instance.GetService<IGameBackendService>();
        }

        /// <summary>
        /// Becomes true once either A/B callback has run.
        /// </summary>
        static bool _abTestLoaded = false;

        public static bool HasABTestLoaded() {
            return _abTestLoaded;
        }

        /// <summary>
        /// True only between the start of the first-run A/B request and its callback.
        /// </summary>
        static bool _abTestIsLoading = false;

        public static bool IsABTestLoading() {
            return _abTestIsLoading;
        }

        /// <summary>
        /// For each recognised config key it writes the DB, which persists the value for the replay
        /// branch of later Init calls, and the context, which applies it to the current session.
        /// Unrecognised or empty keys are ignored. A null or empty map skips straight to the bundle
        /// refresh and the flag updates.
        /// </summary>
        public static void OnABSuccess() {
            Dictionary<string, object> configMap = ConfigABTestUtil.ConfigData;
            if (configMap != null && configMap.Count > 0) {

                foreach (KeyValuePair<string, object> item in configMap) {
                    if (!string.IsNullOrEmpty(item.Key)) {

                        // Starter Pack
                        if ("sp_enabled".Equals(item.Key)) {
                            // The value's text must parse as a boolean ("true"/"false", any case).
                            // Other text throws FormatException and a null value throws
                            // NullReferenceException. The exception leaves OnABSuccess, skipping
                            // the remaining keys, the bundle refresh and the flag updates.
                            GetDB().SetBool("sttg/starterpackenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/starterpackenabled", bool.Parse(item.Value.ToString()), true);
                            // Premium Shop
                        } else if ("pl_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/premiumlandenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumlandenabled", bool.Parse(item.Value.ToString()), true);
                            // Local Notifications
                        } else if ("ln_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/localnotifenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/localnotifenabled", bool.Parse(item.Value.ToString()), true);
                            // Rewarded Ads
                        } else if ("rv_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/rewardedenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/rewardedenabled", bool.Parse(item.Value.ToString()), true);
                            // Chalice Data
                        } else if ("chalice_data".Equals(item.Key)) {
                            // Hands the raw value to ChaliceTestManager. The context stores
                            // whatever GetChaliceData then returns, and this branch writes no DB
                            // key itself.
                            ChaliceTestManager.SetChaliceData(item.Value);
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/chalicedata", ChaliceTestManager.GetChaliceData(), true);
                            // Alarm Bonus
                        } else if ("abonus_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/alarmbonusenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/alarmbonusenabled", bool.Parse(item.Value.ToString()), true);
                            // Retention Chests
                        } else if ("retention_chests_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/retentionchestsenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/retentionchestsenabled", bool.Parse(item.Value.ToString()), true);
                            // Quest System
                        } else if ("dq_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/questenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/questenabled", bool.Parse(item.Value.ToString()), true);
                            // Timed Bundle Chests
                        } else if ("timed_bundle_chests_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/timedchestbundlesenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/timedchestbundlesenabled", bool.Parse(item.Value.ToString()), true);
                            // Second Timed Bundle Chest
                        } else if ("premium_timed_bundle_chests_state".Equals(item.Key)) {
                            // int.Parse throws on non-integer text, with the same early exit as
                            // the boolean keys.
                            GetDB().SetInt("sttg/premiumtimedbundlecheststate", int.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumtimedbundlecheststate", int.Parse(item.Value.ToString()), true);
                            // Challenge Levels
                        } else if ("challenge_levels_enabled".Equals(item.Key)) {
                            GetDB().SetBool("sttg/challengelevelsenabled", bool.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/challengelevelsenabled", bool.Parse(item.Value.ToString()), true);
                            // New Premium Land Data
                        } else if ("premium_land_2_state".Equals(item.Key)) {
                            GetDB().SetInt("sttg/premiumland2state", int.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumland2state", int.Parse(item.Value.ToString()), true);
                            // New Premium Shop Test
                        } else if ("premium_shop_2_state".Equals(item.Key)) {
                            GetDB().SetInt("sttg/premiumshop2state", int.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumshop2state", int.Parse(item.Value.ToString()), true);
                            // Test New Variation
                        } else if ("challenge_version_2".Equals(item.Key)) {
                            GetDB().SetInt("sttg/challengeversion2", int.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/challengeversion2", int.Parse(item.Value.ToString()), true);
                            // New Dragon Sleeping Variation
                        } else if ("dragon_sleeping_variant".Equals(item.Key)) {
                            GetDB().SetInt("sttg/dragonsleepingversion", int.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/dragonsleepingversion", int.Parse(item.Value.ToString()), true);
                            // Chest Merge Variant
                        } else if ("local_chest_merge_variant".Equals(item.Key)) {
                            GetDB().SetInt("sttg/lockedchestmerge", int.Parse(item.Value.ToString()));
                            Context.GetInstance().PutData("mdsettingsctx", "sttg/lockedchestmerge", int.Parse(item.Value.ToString()), true);
                            // Allocate and store initial gem amount
                        } else if ("initial_gem_amount".Equals(item.Key)) {
                            // Unlike the other keys, this one uses TryParse, so a null or
                            // unparseable value is skipped instead of throwing. For example, "50"
                            // stores 50, while "abc" stores nothing.
                            int initialGemAmountRaw = -1;
                            if (item.Value != null && int.TryParse(item.Value.ToString(), out initialGemAmountRaw)) {
                                GetDB().SetInt("sttg/initialgemamount", initialGemAmountRaw);
                                Context.GetInstance().PutData("mdsettingsctx", "sttg/initialgemamount", initialGemAmountRaw, true);
                            }
                        }
                    }
                }
            }

            // bundles are dependent on ab test data
            GetBundleManager().RefreshBundleData();

            // Both callbacks end with loaded true and loading false, so anything polling sees
            // completion whether the request succeeded or failed.
            _abTestLoaded = true;
            _abTestIsLoading = false;
        }

        /// <summary>
        /// The exception is not inspected. Only two settings are forced off in the context, and
        /// nothing is written to the DB.
        /// </summary>
        public static void OnABFail(Exception e) {
            Context.GetInstance().PutData("mdsettingsctx", "sttg/starterpackenabled", false, true);
            Context.GetInstance().PutData("mdsettingsctx", "sttg/premiumlandenabled", false, true);

            _abTestLoaded = true;
            _abTestIsLoading = false;
        }

        // HELPERS

        private static bool isFirstRun() {
            // The cast holds because Init registers a UserProvider. Any other IUserService
            // registered here would throw InvalidCastException.
            return ((UserProvider)GetUserService()).IsFirstRun();
        }
    }
}
