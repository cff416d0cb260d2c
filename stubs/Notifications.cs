// Stand-in for the phone's local notifications: a schedule replaces the pending one with the same
// id and is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
    public static class LocalNotification
    {
        internal static readonly Dictionary<int, string> pending = new Dictionary<int, string>();

        public static void Schedule(int id, TimeSpan delay, string title, string text)
        {
            pending[id] = title + " / " + text;
            Engine.Print("Notification " + id + " in " + delay.TotalHours + " h: " + pending[id] + " (" + pending.Count + " pending)");
        }
    }
}
