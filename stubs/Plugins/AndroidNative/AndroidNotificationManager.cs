// Stands in for the Android native plugin's local notifications (AndroidNotificationManager and
// AndroidNotificationBuilder): nothing is posted; scheduled notifications are kept in a list, which
// CancelAllLocalNotifications clears, and each call is logged.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    int lastId;

    public List<AndroidNotificationBuilder> ScheduledNotifications { get; } = new List<AndroidNotificationBuilder>();

    public int GetNextId => ++lastId;

    public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        ScheduledNotifications.Add(builder);
        Debug.Log("Notification " + builder.Id + " in " + builder.Seconds + "s: " + builder.Title + " / " + builder.Message);
        return builder.Id;
    }

    public void CancelAllLocalNotifications()
    {
        ScheduledNotifications.Clear();
        Debug.Log("Notifications: cancel all");
    }
}

public class AndroidNotificationBuilder
{
    public AndroidNotificationBuilder(int id, string title, string message, int seconds)
    {
        Id = id;
        Title = title;
        Message = message;
        Seconds = seconds;
    }

    public int Id { get; }
    public string Title { get; }
    public string Message { get; }
    public int Seconds { get; }
    public string IconName { get; private set; }

    public void SetIconName(string iconName)
    {
        IconName = iconName;
    }
}
