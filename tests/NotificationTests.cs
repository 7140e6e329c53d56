/*
 * Drives the local-notification setting through Game.Instance.Notifications and the editor push
 * service. It covers turning the toggle on, moving an old local_notif_toggle pref over at launch,
 * scheduling reminders on pause and clearing them on resume. The pause test writes a saved home
 * level and sets the energy statics before Start.
 */
using System;
using System.IO;
using System.Linq;
using BrataRen.Framework.PushNotification;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace BrataRen.MergeDragons.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void ToggleAsksForPermissionAndLaunchMigratesAnOldToggleOnce()
        {
            Launch.NewInstall();
            Launch.Start();
            GGNotifications notifications = Game.Instance.Notifications;
            // A new install starts with notifications off.
            Assert.False(notifications.isLocalNotificationsOn);
            notifications.ToggleLocalNotifications();
            Assert.True(notifications.isLocalNotificationsOn);
            Assert.True(notifications.isPermissionGranted);

            Launch.NewInstall();
            PlayerPrefs.SetInt("local_notif_toggle", 1);
            Launch.Start();
            Assert.True(Game.Instance.Notifications.isPermissionGranted);
            // A second launch in the same folder no longer grants permission, so the old toggle is
            // expected to count only once per install.
            Launch.Start();
            Assert.False(Game.Instance.Notifications.isPermissionGranted);
        }

        [Fact]
        public void PauseSchedulesTheRemindersAndResumeClearsThem()
        {
            string dataPath = Launch.NewInstall();
            long now = new TimeStamp().m_seconds;
            // Builds one saved home; FloatRegister2 holds the 5 minutes per sleeper from the
            // comment below.
            object Home(string[] sleepers, string[] relaxers) => new {
                m_exists_monsterHome = true,
                Definition = new { FloatRegister2 = 5f },
                m_monsterHomeComponent = new {
                    m_existsSleepAppt = true,
                    m_sleepTimeAppointment = new { m_timestamp = new TimeStamp(now + 120) },
                    m_sleeperGuids = sleepers,
                    m_relaxerGuids = relaxers
                }
            };
            // First dragon wakes in 120 s; three sleepers at 5 minutes each. A home with
            // relaxers and no sleeper list is skipped.
            File.WriteAllText(Path.Combine(dataPath, "Level_Home.json"), JsonConvert.SerializeObject(new {
                m_drawnObjectsData = new object[] {
                    new { m_exists_monsterHome = false },
                    Home(new[] { "a", "b", "c" }, new string[0]),
                    Home(null, new[] { "d" })
                }
            }));
            // Three chalice units missing, the next in 100 s.
            Currencies.CurrencyAmounts[CurrencyID.Energy] = Currencies.CurrencyCaps[CurrencyID.Energy] - 3;
            // With 3 units missing and the next due in 100 s, the 700 s expected below fits 100 s
            // plus 300 s for each of the other two.
            Currencies.s_nextEnergyTime = new TimeStamp(now + 100);
            Launch.Start();
            Game.Instance.Notifications.ToggleLocalNotifications();

            // Taken just before the pause, so each delay below can be checked to within 2 s either
            // way.
            DateTime paused = DateTime.Now;
            Game.Instance.SendMessage("OnApplicationPause", true);
            // The same list is checked again after resume, so resuming must empty this instance.
            var scheduled = ((EditorPushNotification)GGServices.GetPushNotification()).Scheduled;

            Assert.Equal(new[] {
                "Your chalice is full! Come back and use it.",
                "Your dragons miss you! Come back and merge.",
                "It's been a week! Your camp is waiting for you.",
                "Your dragons have woken up!"
            }, scheduled.Select(n => n.Key));
            // 720 fits the first dragon waking at 120 s plus 300 s for each of the other two
            // sleepers; 86400 is one day.
            int[] seconds = { 700, 86400, 7 * 86400, 720 };
            for (int i = 0; i < seconds.Length; i++)
                Assert.InRange((scheduled[i].Value - paused).TotalSeconds, seconds[i] - 2, seconds[i] + 2);

            Game.Instance.SendMessage("OnApplicationPause", false);
            Assert.Empty(scheduled);
        }

        [Fact]
        public void NothingIsScheduledWithTheSettingOff()
        {
            Launch.NewInstall();
            Launch.Start();
            // The toggle is never turned on here, so pausing must schedule nothing.
            Game.Instance.SendMessage("OnApplicationPause", true);
            Assert.Empty(((EditorPushNotification)GGServices.GetPushNotification()).Scheduled);
        }
    }
}
