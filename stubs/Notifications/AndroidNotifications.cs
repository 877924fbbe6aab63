// Stand-in for Area730's Android notifications plugin, Area730.Notifications.AndroidNotifications (no Android
// here): scheduled notifications are printed and kept in a list (Scheduled) instead of being posted.
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
    public static class AndroidNotifications
    {
        public enum NotificationDefaults
        {
            Sound = 1,
            Vibration = 2,
            Lights = 4,
            All = -1
        }

        static readonly List<Notification> scheduled = new List<Notification>();

        // What is pending, in scheduling order; a notification with an id already pending replaces it, as on Android.
        public static IReadOnlyList<Notification> Scheduled => scheduled;

        public static void scheduleNotification(Notification notification)
        {
            scheduled.RemoveAll(n => n.Id == notification.Id);
            scheduled.Add(notification);
            Debug.Log("[notifications] #" + notification.Id + " at " + notification.When.ToString("u") + ": " + notification.Title + " - " + notification.Body);
        }

        public static void cancelAll()
        {
            scheduled.Clear();
        }

        public static void clearAll()
        {
            scheduled.Clear();
        }
    }
}
