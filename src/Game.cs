using BrataRen.MergeDragons;
using UnityEngine;

/// <summary>
/// The first behaviour the engine loads: boots the services, and schedules the local reminders
/// while the app is in the background.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Instance;

    public CloudSave CloudSave;
    public GGNotifications Notifications;

    void Awake()
    {
        Instance = this;
        CloudSave = new CloudSave();
        GGServices.Init();
        Notifications = new GGNotifications();
        Notifications.OnLaunch();
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
            Notifications.ScheduleNotifications();
        else
            Notifications.ClearAllNotifications();
    }
}
