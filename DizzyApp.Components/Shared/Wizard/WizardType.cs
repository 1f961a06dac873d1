/*
 * Names the two wizard kinds, one for the dizziness school and one for the dizziness test.
 */
namespace DizzyApp.Components.Shared.Wizard
{
    public enum WizardType
    {
        DizzinessSchool,
        DizzinessTest
    }
}
