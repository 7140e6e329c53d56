/*
 * Checks the support and backend helpers after a normal launch. It covers who is offered Contact
 * Us, the metadata sent with a support session and the unread-count delegate. It also covers the
 * game-backend adapter checks and small utilities such as the frame counter, version comparison,
 * random names and the store link. Values are set through the game's DB or statics and read back
 * through the helpers; the metadata test launches again after changing them.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.Services.GameBackend;
using UnityEngine;
using Xunit;

namespace BrataRen.MergeDragons.Tests
{
    public class SupportTests
    {
        [Fact]
        public void ContactUsIsOfferedOnlyToAPayingPlayer()
        {
            Launch.NewInstall();
            var output = Launch.Start();
            // With no purchase count stored, the option is never offered; one purchase switches it
            // to always.
            GGHelpshiftUtils.ShowHelpshift();
            Assert.Contains("enableContactUs: never", output.ToString());

            GGServices.GetDB().SetInt("innermetrics/numpurchasesmade", 1);
            GGHelpshiftUtils.ShowHelpshift();
            Assert.Contains("enableContactUs: always", output.ToString());
        }

        [Fact]
        public void MetadataReportsTheAccountAndTheDaysSinceTheLastSpend()
        {
            Launch.NewInstall();
            Launch.Start();
            Dictionary<string, object> meta = GGHelpshiftUtils.GetMetadataMap();
            // With no spend recorded, the key is left out rather than set to zero.
            Assert.False(meta.ContainsKey("iap_most_recent_purchase"));
            Assert.Equal(false, meta["cloud_save_active"]);
            Assert.Equal("", meta["facebook_id"]);
            Assert.Equal(GGServices.GetUserService().GetUserID(), meta["servogram_id"]);

            // A spend two days ago, in seconds: now minus 2 × 86400, which the metadata reports as
            // 2.0 days.
            GGServices.GetDB().SetInt("innermetrics/mostrecentspend", (int)new TimeStamp().m_seconds - 2 * 86400);
            GGServices.GetDB().SetBool("cloudsave/syncactive", true);
            LevelDataManager.s_starsPerLevel["Level_1"] = 3;
            LevelDataManager.s_starsPerLevel["Level_2"] = 2;
            Launch.Start();
            meta = GGHelpshiftUtils.GetMetadataMap();
            Assert.Equal(2.0, (double)meta["iap_most_recent_purchase"], 2);
            Assert.Equal(true, meta["cloud_save_active"]);
            // 3 stars on Level_1 plus 2 on Level_2 give the total of 5.
            Assert.Equal(5, meta["engage_total_stars"]);
        }

        [Fact]
        public void DelegateTellsEachSubscriberTheCountUntilItUnsubscribes()
        {
            Launch.NewInstall();
            var output = Launch.Start();
            var counts = new List<int>();
            Action<int> onCount = counts.Add;
            GGHelpshiftDelegate.Instance.SubscribeToNotificationCountChange(onCount);
            GGHelpshiftDelegate.Instance.didReceiveNotificationCount("3");
            GGHelpshiftDelegate.Instance.didReceiveNotificationCount("three");
            GGHelpshiftDelegate.Instance.UnsubscribeToNotificationCountChange(onCount);
            GGHelpshiftDelegate.Instance.didReceiveNotificationCount("5");
            // "three" does not parse and is passed on as 0, and the "5" sent after unsubscribing
            // is not delivered, so the list holds only 3 and 0.
            Assert.Equal(new[] { 3, 0 }, counts);

            GGHelpshiftDelegate.Instance.newConversationStarted("Hello");
            // Starting a conversation is expected to grant push permission.
            Assert.True(GGServices.GetPushNotification().HasPermission());
            GGHelpshiftDelegate.Instance.helpshiftSessionEnded();
            Assert.Contains("[Helpshift] Unread count asked for", output.ToString());
        }

        [Fact]
        public void BackendHelpersReadTheAdapterTheDatabaseAndTheUser()
        {
            Launch.NewInstall();
            Launch.Start();
            var context = Framework.Context.Context.GetInstance();
            // With no adapter set, the backend reports unavailable; "Mock" counts as available,
            // and "Firebase" throws instead of returning false.
            Assert.False(GameBackendServiceUtils.IsAvailable());
            context.PutData("Context_GameBackend", "gameBackendAdapter", "Mock", true);
            Assert.True(GameBackendServiceUtils.IsAvailable());
            context.PutData("Context_GameBackend", "gameBackendAdapter", "Firebase", true);
            Assert.Throws<GameBackendServiceException>(() => GameBackendServiceUtils.IsAvailable());

            // Null until a gamesparksPlayerID is stored in the DB.
            Assert.Null(GameBackendServiceUtils.GetGameSparksDeviceAuthPlayerID());
            GGServices.GetDB().SetString("gamesparksPlayerID", "gs-42");
            Assert.Equal("gs-42", GameBackendServiceUtils.GetGameSparksDeviceAuthPlayerID());
            Assert.Equal(GGServices.GetUserService().GetUserID(), GameBackendServiceUtils.GetServogramUserID());
            Assert.Equal("editor", GameBackendServiceUtils.GetPlatform());
        }

        [Fact]
        public void UtilsCountFramesCompareVersionsAndMakeNames()
        {
            Launch.NewInstall();
            var output = Launch.Start();
            var counter = GameObject.Find("_gram_fps_counter").GetComponent<FPSCounterMB>();
            // 32 frames of 1/32 s make one second, so the counter should read 32.
            Time.unscaledDeltaTime = 1f / 32;
            for (int i = 0; i < 32; i++)
                counter.SendMessage("Update");
            Assert.Equal("32", GGUtils.GetFramesPerSecond());

            // A first version of Editor or null compares as 0; with Editor second, 1.9.5 compares
            // below it.
            Assert.Equal(0, GGUtils.CompareAppVersions("Editor", "1.11.0"));
            Assert.Equal(0, GGUtils.CompareAppVersions(null, "1.10.0"));
            Assert.True(GGUtils.CompareAppVersions("1.9.5", "Editor") < 0);

            // No dragon names ship here, so the term itself is the name, cut to 20 characters.
            string name = GGUtils.GenerateRandomPlayerName();
            // "DragonName/Name_" is 16 characters, so the 20-character cut keeps 4 characters of
            // what follows.
            Assert.Equal(20, name.Length);
            Assert.StartsWith("DragonName/Name_", name);

            // A NestVaults object counts as a gem-locked chest; a default DrawnObject does not.
            Assert.True(GGUtils.IsGemLockedChest(new DrawnObject(CategoryID.NestVaults)));
            Assert.False(GGUtils.IsGemLockedChest(new DrawnObject()));

            GGUtils.OpenMergeDragonsStorePage();
            Assert.Contains("market://details?id=com.brataren.mergedragons", output.ToString());
        }
    }
}
