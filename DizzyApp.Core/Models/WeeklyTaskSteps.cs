namespace DizzyApp.Core.Models
{
    /// <summary>
    /// One step of the weekly task flow as the client shows it.
    /// </summary>
    public class WeeklyTaskSteps
    {
        public string Header { get; set; }
        public bool Completed { get; set; }
        public string NavigationPath { get; set; }
        public StudyParticipantWeeklyTask StudyParticipantWeeklyTask { get; set; }
    }
}
