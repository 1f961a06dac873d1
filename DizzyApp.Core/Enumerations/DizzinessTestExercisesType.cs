namespace DizzyApp.Core.Enumerations
{
    /// <summary>
    /// Numbered from 1: the route /participant/exerciseinformation/{id} casts the id to this type.
    /// </summary>
    public enum DizzinessTestExercisesType
    {
        HeadRotation = 1,
        BendingForward = 2,
        TurningAround = 3,
        LyingDown = 4
    }
}
