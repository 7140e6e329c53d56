/*
 * Local notification operations: requesting and checking permission, scheduling a text for a time,
 * clearing everything.
 */
using System;
using BrataRen.Framework.Services;

namespace BrataRen.Framework.PushNotification
{
    public interface IPushNotification : IProvider
    {
        void RegisterForPushNotification();
        bool HasPermission();
        void ScheduleLocalNotification(string text, DateTime fireTime);
        void ClearAllNotifications();
    }
}
