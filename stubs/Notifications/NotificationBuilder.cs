// Stand-in for Area730's Android notifications plugin, Area730.Notifications.NotificationBuilder (no Android here):
// keeps id, title, body and delay; the look-and-feel settings are accepted and dropped.
using System;

namespace Area730.Notifications
{
    public class NotificationBuilder
    {
        readonly int id;
        readonly string title;
        readonly string body;
        long delayMillis;

        public NotificationBuilder(int id, string title, string body)
        {
            this.id = id;
            this.title = title;
            this.body = body;
        }

        public NotificationBuilder setTicker(string ticker) => this;

        public NotificationBuilder setDefaults(int defaults) => this;

        public NotificationBuilder setDelay(long delayMilliseconds)
        {
            delayMillis = delayMilliseconds;
            return this;
        }

        public NotificationBuilder setDelay(TimeSpan delay) => setDelay((long)delay.TotalMilliseconds);

        public NotificationBuilder setAutoCancel(bool autoCancel) => this;

        public NotificationBuilder setSmallIcon(string smallIcon) => this;

        public NotificationBuilder setLargeIcon(string largeIcon) => this;

        public Notification build() => new Notification(id, title, body, DateTime.UtcNow.AddMilliseconds(delayMillis));
    }
}
