/*
 * Chooses the push notification implementation from the platform string that
 * GameBackendServiceUtils reports.
 */
using System;
using BrataRen.Framework.Services.GameBackend;

namespace BrataRen.Framework.PushNotification
{
    public static class PushNotificationService
    {
        /// <summary>
        /// The service for the platform the game runs on.
        /// </summary>
        public static IPushNotification GetPlatformService()
        {
            string platform = GameBackendServiceUtils.GetPlatform();
            // Each call returns a new EditorPushNotification, so its permission flag and scheduled
            // list are not shared between callers; any other platform throws.
            if (platform == "editor")
                return new EditorPushNotification();
            throw new PlatformNotSupportedException("No push notification service for " + platform);
        }
    }
}
