namespace DizzyApp.Core.Enumerations
{
    /// <summary>
    /// The six weeks of the study; 0 is no member and means "no week".
    /// </summary>
    public enum TrainingWeeks
    {
        Week1 = 1,
        Week2 = 2,
        Week3 = 3,
        Week4 = 4,
        Week5 = 5,
        Week6 = 6
    }
}
