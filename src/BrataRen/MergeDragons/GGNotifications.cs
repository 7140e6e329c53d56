/*
 * Manages local notifications around a persisted on/off toggle and a one-time migration flag, both
 * kept in the DB service from GGServices. Scheduling runs only when the config feature flag and
 * the toggle are both on. It then queues up to four notifications through
 * ScheduleLocalNotification into the push-notification service: full energy, one-day and seven-day
 * retention, and dragons awake. OnLaunch is meant for startup, so that users who already have a
 * toggle key are registered for push once.
 */
using System;
using UnityEngine;
using I2.Loc;
using BrataRen.Framework.PushNotification;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.Database;

namespace BrataRen.MergeDragons
{
    public class GGNotifications
    {
        /// <summary>
        /// Holds the stored toggle; OnLaunch also treats the key's mere presence as a sign of a
        /// user who needs migrating.
        /// </summary>
        const string KEY__LOCAL_NOTIF = "local_notif_toggle";
        const string KEY__MIGRATION = "local_notif_migration";

        public GGNotifications() { }

        public bool isLocalNotificationsOn
        {
            // Reads as off when the key was never written.
            get { return GGServices.GetDB().GetBool(KEY__LOCAL_NOTIF, false); }
            set { GGServices.GetDB().SetBool(KEY__LOCAL_NOTIF, value); }
        }

        public bool isPermissionGranted { get { return GGServices.GetPushNotification().HasPermission(); } }
        public bool isFeatureEnabled { get { return MergeDragonsAppConfig.LOCAL_NOTIFICATIONS_ENABLED; } }

        public void AskForPermission()
        {
            if (!isFeatureEnabled) return;

            GGServices.GetPushNotification().RegisterForPushNotification();
        }

        public void OnLaunch()
        {
            // Migration so that we can toggle notfications off if necessary
            // get permission only if need to migrate, one time check
            bool hasLegacyLocalNotificationKey = GGServices.GetDB().HasKey(KEY__LOCAL_NOTIF);
            bool hasMigrated = GGServices.GetDB().GetBool(KEY__MIGRATION, false);
            // Runs at most once, because the flag is written right after registering. Users
            // without a stored toggle never migrate, and their flag stays unset.
            if (!hasMigrated && hasLegacyLocalNotificationKey)
            {
                Debug.Log("[Notifications] Migrating user from previous provider");
                GGServices.GetPushNotification().RegisterForPushNotification();
                GGServices.GetDB().SetBool(KEY__MIGRATION, true);
            }
        }

        public void ToggleLocalNotifications()
        {
            if (!isFeatureEnabled) return;

            // Turning the toggle on also requests permission, while turning it off only stores the
            // new value.
            isLocalNotificationsOn = !isLocalNotificationsOn;
            if (isLocalNotificationsOn)
                AskForPermission();
        }

        public void ScheduleNotifications()
        {
            if (!isFeatureEnabled || !isLocalNotificationsOn) return;

            ScheduleChaliceNotification();
            ScheduleRetentionNotifications();
            ScheduleDragonSleepNotification();
        }

        public void ClearAllNotifications()
        {
            GGServices.GetPushNotification().ClearAllNotifications();
        }

        void ScheduleRetentionNotifications()
        {
            ScheduleLocalNotification(ScriptLocalization.Script.Notifications_1Day_NoPlay, DateTime.Now.AddDays(1));
            ScheduleLocalNotification(ScriptLocalization.Script.Notifications_7Days_NoPlay, DateTime.Now.AddDays(7));
        }

        void ScheduleChaliceNotification()
        {
            int chaliceMax = Currencies.CurrencyCaps[CurrencyID.Energy];
            int chaliceAmount = Currencies.CurrencyAmounts[CurrencyID.Energy];
            // When energy is at or above its cap, chaliceNeeded is zero or less and nothing is
            // scheduled.
            int chaliceNeeded = chaliceMax - chaliceAmount;

            if (chaliceNeeded > 0)
            {
                var chaliceNextGain = Currencies.s_nextEnergyTime;
                if (chaliceNextGain != null)
                {
                    int nextChaliceGainInSecs = chaliceNextGain.SecondsLeft;
                    int energyTime = Currencies.k_energyEveryNSeconds;
                    // The first missing unit arrives after SecondsLeft and each later unit after
                    // one full interval. For example, cap 10, amount 7, 120 s left and 300 s per
                    // unit give 120 + 2*300 = 720 s.
                    int timeForFullChalice = nextChaliceGainInSecs + (chaliceNeeded - 1) * energyTime;

                    ScheduleLocalNotification(ScriptLocalization.Script.Notifications_Energy_Full, DateTime.Now.AddSeconds(timeForFullChalice));
                }
            }
        }

        void ScheduleDragonSleepNotification()
        {
            SaveData_Level levelData = Level.LoadSaveFileWithID("Level_Home");
            if (levelData != null && levelData.m_drawnObjectsData != null)
            {
                var foundSleeper = false;
                // Starts at int.MinValue so that the first qualifying home's time always replaces
                // it.
                int lastSleepTimeInSecs = int.MinValue;

                // Find lastest sleeping time
                foreach (var drawnObject in levelData.m_drawnObjectsData)
                {
                    if (!drawnObject.m_exists_monsterHome) continue;

                    var monsterHome = drawnObject.m_monsterHomeComponent;

                    // Homes without a sleep appointment, definition or sleeper list are skipped.
                    if (!monsterHome.m_existsSleepAppt || drawnObject.Definition == null || monsterHome.m_sleeperGuids == null) continue;

                    foundSleeper = true;
                    var numDragonsSleeping = monsterHome.m_sleeperGuids.Count;
                    float sleepTimePerDragon = drawnObject.Definition.FloatRegister2 * 60f;
                    // Gives the time from now until the appointment, which the code adds to
                    // per-dragon times expressed in seconds.
                    var firstDragonToSleepTimeInSecs = monsterHome.m_sleepTimeAppointment.m_timestamp - new TimeStamp();
                    // The first sleeper is covered by the appointment time itself, so only the
                    // others add time. The clamp keeps an empty sleeper list at 0 rather than -1.
                    numDragonsSleeping = Mathf.Clamp(numDragonsSleeping - 1, 0, int.MaxValue);
                    // For example, an appointment 100 s away, 3 sleepers and FloatRegister2 = 2
                    // (120 s each) give 100 + 2*120 = 340 s.
                    var lastDragonToSleepTimeInSecs = Mathf.CeilToInt(firstDragonToSleepTimeInSecs + numDragonsSleeping * sleepTimePerDragon);

                    if (lastDragonToSleepTimeInSecs > lastSleepTimeInSecs)
                        lastSleepTimeInSecs = lastDragonToSleepTimeInSecs;
                }

                // Schedule
                if (foundSleeper && lastSleepTimeInSecs > 0)
                    ScheduleLocalNotification(ScriptLocalization.Script.Notifications_Dragons_Awake, DateTime.Now.AddSeconds(lastSleepTimeInSecs));
            }
        }

        void ScheduleLocalNotification(string text, DateTime fireTime)
        {
            // Every notification in this class is queued through this single call into the push
            // service.
            GGServices.GetPushNotification().ScheduleLocalNotification(text, fireTime);
        }
    }
}
