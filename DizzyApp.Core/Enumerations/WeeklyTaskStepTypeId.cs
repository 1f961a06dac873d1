/*
 * The kinds of weekly task; TaskNavigationService picks each kind's page, and GetTranslatedName
 * gives its header.
 */
namespace DizzyApp.Core.Enumerations
{
    public enum WeeklyTaskStepTypeId
    {
        AboutTheResearch = 1,
        Contact = 2,
        Settings = 3,
        ExerciseInformation = 4,
        DizzinessSchool = 5,
        DizzinessTest = 6
    }
}
