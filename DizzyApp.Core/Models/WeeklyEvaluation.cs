/*
 * An empty class that declares no members.
 */
namespace DizzyApp.Core.Models
{
    public class WeeklyEvaluation
    {
    }
}
