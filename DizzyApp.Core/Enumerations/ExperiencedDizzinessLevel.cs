/*
 * Four dizziness ratings, 0 for none up to 3 for severe; the test page offers all four.
 */
namespace DizzyApp.Core.Enumerations
{
    public enum ExperiencedDizzinessLevel
    {
        None = 0,
        Mild = 1,
        Moderate = 2,
        Severe = 3
    }
}
