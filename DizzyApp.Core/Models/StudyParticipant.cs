/*
 * A study participant, identified by a user id and a username.
 */
namespace DizzyApp.Core.Models
{
    public class StudyParticipant
    {
        public string UserId { get; set; }
        public string Username { get; set; }
    }
}
