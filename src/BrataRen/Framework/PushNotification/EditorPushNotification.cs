// Stands in for the device's notification centre on the editor platform: permission is granted once
// asked, and scheduled reminders are kept and printed with their times.
using System;
using System.Collections.Generic;
using BrataRen.Framework.Services;
using UnityEngine;

namespace BrataRen.Framework.PushNotification
{
    public class EditorPushNotification : IPushNotification
    {
        public readonly List<KeyValuePair<string, DateTime>> Scheduled = new List<KeyValuePair<string, DateTime>>();

        bool m_hasPermission;

        public void RegisterProvider(IProvider provider)
        {
        }

        public void RegisterForPushNotification()
        {
            m_hasPermission = true;
            Debug.Log("[PushNotification] Permission granted");
        }

        public bool HasPermission()
        {
            return m_hasPermission;
        }

        public void ScheduleLocalNotification(string text, DateTime fireTime)
        {
            Scheduled.Add(new KeyValuePair<string, DateTime>(text, fireTime));
            Debug.Log("[PushNotification] Scheduled for " + fireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + text);
        }

        public void ClearAllNotifications()
        {
            Scheduled.Clear();
            Debug.Log("[PushNotification] All notifications cleared");
        }
    }
}
