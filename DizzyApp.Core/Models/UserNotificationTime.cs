/*
 * One time of day in a participant's notification settings.
 */
using System;

namespace DizzyApp.Core.Models
{
    public class UserNotificationTime
    {
        public TimeSpan Time { get; set; }
    }
}
