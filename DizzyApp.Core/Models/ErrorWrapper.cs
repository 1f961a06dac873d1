/*
 * Holds an exception message together with the id of the user it occurred for.
 */
namespace DizzyApp.Core.Models
{
    public class ErrorWrapper
    {
        public string ExceptionMessage { get; set; }
        public string UserId { get; set; }
    }
}
