// Stand-in for NativeToolkit's device notifications: there is no device here; it prints what it schedules.
using System;

public static class NativeToolkit
{
    public static void ClearAllLocalNotifications()
    {
        Console.WriteLine("[notifications] clear all");
    }

    public static void ScheduleLocalNotification(string title, string message, int id, int delayInMinutes, string sound, bool vibrate, string smallIcon, string largeIcon)
    {
        Console.WriteLine("[notifications] #" + id + " in " + delayInMinutes + " min: " + title + " / " + message);
    }
}
