/*
 * A participant's settings: notification times, a nullable contact channel with its email or phone
 * number, and consent to store them; UserSettingsValidator checks the details only for the chosen
 * channel.
 */
using System.Collections.Generic;

namespace DizzyApp.Core.Models
{
    public class UserSettings
    {
        public string UserId { get; set; }
        public List<UserNotificationTime> NotificationTimes { get; set; } = new();
        public ContactChannel? ContactChannel { get; set; }
        public string Email { get; set; }
        public string TelephoneNumber { get; set; }
        public bool ConsentStoringContactInformation { get; set; }
    }
}
