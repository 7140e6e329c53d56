/*
 * Boots the game against a loopback server, or against port 1 where nothing listens, and checks
 * which sttg/ settings the A/B config leaves behind and what the game prints. Each test begins
 * with NewInstall, so PlayerPrefs load from an empty folder and nothing from an earlier test
 * carries over. The services are statics, so the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.ConfigABTest;
using UnityEngine;
using Xunit;

namespace BrataRen.MergeDragons.Tests
{
    public class BootTests
    {
        [Fact]
        public void FirstRunAppliesTheServedFlagsAndALaterRunReadsThemBack()
        {
            Launch.NewInstall();
            var queries = new List<string>();
            // Every config value is served as a string, including the nested chalice_data JSON;
            // the assertions below expect them stored as a bool, ints and the raw JSON text.
            string endpoint = Launch.Serve("{\"test_key\":\"t1\",\"variant_key\":\"B\",\"config\":{\"sp_enabled\":\"true\",\"dragon_sleeping_variant\":\"2\",\"local_chest_merge_variant\":\"1\",\"chalice_data\":\"{\\\"gems\\\":3}\"}}", queries);
            string output = Launch.Start(endpoint).ToString();

            string userId = GGServices.GetUserService().GetUserID();
            Assert.True(GGServices.HasABTestLoaded());
            Assert.False(GGServices.IsABTestLoading());
            // queries[0] is the one request Serve answers; its user_id must equal the ID the user
            // service reports once loading is done.
            Assert.Equal("?app_id=YOUR_AB_TEST_APP_ID&platform=android&app_version=1.11.0&user_id=" + userId, queries[0]);
            Assert.Equal(true, Launch.Setting("sttg/starterpackenabled"));
            Assert.Contains("[Bundles] On offer: starter pack", output);

            // A later run, where an older version's ID differs from the stored one.
            PlayerPrefs.SetString("user_id", "older-id");
            // Start with no argument points at port 1, where nothing answers, so the values
            // checked below must come from what the first run stored, not from a new fetch.
            output = Launch.Start().ToString();

            Assert.Equal(true, Launch.Setting("sttg/starterpackenabled"));
            Assert.Equal(2, Launch.Setting("sttg/dragonsleepingversion"));
            Assert.Equal(1, Launch.Setting("sttg/lockedchestmerge"));
            Assert.Equal("{\"gems\":3}", Launch.Setting("sttg/chalicedata"));
            // The sync event gives the stored older ID as source and the current ID as target,
            // with the test and variant keys kept from the first run.
            Assert.Contains("[Analytics] user_id_sync {\"source\":\"older-id\",\"target\":\"" + userId + "\",\"test_key\":\"t1\",\"variant_key\":\"B\"}", output);
        }

        [Fact]
        public void FirstRunWithNoServerTurnsTheStarterPackAndPremiumLandOff()
        {
            Launch.NewInstall();
            // The fetch to port 1 fails, yet loading is expected to end and both flags to be
            // stored as false rather than left unset.
            Launch.Start("http://127.0.0.1:1/");

            Assert.True(GGServices.HasABTestLoaded());
            Assert.False(GGServices.IsABTestLoading());
            Assert.Equal(false, Launch.Setting("sttg/starterpackenabled"));
            Assert.Equal(false, Launch.Setting("sttg/premiumlandenabled"));
        }

        [Fact]
        public void AFlagThatDoesNotParseStopsTheRestButABadGemAmountIsSkipped()
        {
            Launch.NewInstall();
            Launch.Start();
            // Replaces the fetched config directly, so OnABSuccess can be run by hand without a
            // server.
            ConfigABTestUtil.ConfigData = new Dictionary<string, object> {
                { "initial_gem_amount", "lots" },
                { "rv_enabled", "true" },
                { "sp_enabled", "yes" },
                { "pl_enabled", "true" }
            };

            // sp_enabled is "yes", which is not a valid bool, so the call throws; the asserts
            // after it show that the bad gem amount was skipped, rv_enabled was stored and
            // pl_enabled never was.
            Assert.Throws<FormatException>(() => GGServices.OnABSuccess());
            Assert.False(GGServices.GetDB().HasKey("sttg/initialgemamount"));
            Assert.True(GGServices.GetDB().GetBool("sttg/rewardedenabled", false));
            Assert.False(GGServices.GetDB().HasKey("sttg/premiumlandenabled"));
        }
    }
}
