/*
 * How a participant wants to be contacted; with None, the validator checks no contact details.
 */
namespace DizzyApp.Core.Models
{
    public enum ContactChannel
    {
        None,
        Sms,
        Email
    }
}
