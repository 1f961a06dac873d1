/*
 * Maps a weekly task to the page path that shows it.
 */
using DizzyApp.Core.Models;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface ITaskNavigationService
    {
        string GetPathByTask(StudyParticipantWeeklyTask task);
    }
}
