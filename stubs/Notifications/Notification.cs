// Stand-in for Area730's Android notifications plugin, Area730.Notifications.Notification (no Android here):
// what a built notification carries.
using System;

namespace Area730.Notifications
{
    public class Notification
    {
        internal Notification(int id, string title, string body, DateTime when)
        {
            Id = id;
            Title = title;
            Body = body;
            When = when;
        }

        public int Id { get; private set; }
        public string Title { get; private set; }
        public string Body { get; private set; }
        // UTC time at which it would be shown (build time plus the delay).
        public DateTime When { get; private set; }
    }
}
