// Stand-in for the missing backend's database: every user, week, setting, test and program in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;

namespace DizzyApp.Server
{
    public class ParticipantRecord
    {
        public StudyParticipant Participant { get; set; }
        public DateTime StartDate { get; set; }
        public List<StudyParticipantTrainingWeek> Weeks { get; } = new();
        public UserSettings Settings { get; set; }
        public List<DizzinessTest> Tests { get; } = new();
        public List<TrainingProgram> Programs { get; } = new();
    }

    /// <summary>
    /// The study's data; callers lock it while they read or change it.
    /// </summary>
    public class Store
    {
        public List<AdminUser> Admins { get; } = new();
        public List<ParticipantRecord> Participants { get; } = new();
        public List<ErrorWrapper> Errors { get; } = new();
        private int _taskId;

        public ParticipantRecord Find(string userId) => Participants.FirstOrDefault(p => p.Participant.UserId == userId);

        /// <summary>
        /// Week 1 has every task; later weeks the dizziness school and the dizziness test.
        /// </summary>
        public ParticipantRecord AddParticipant(string username)
        {
            var record = new ParticipantRecord
            {
                Participant = new StudyParticipant { UserId = Guid.NewGuid().ToString(), Username = username },
                StartDate = DateTime.Today
            };
            record.Settings = new UserSettings { UserId = record.Participant.UserId };
            foreach (var week in Enum.GetValues<TrainingWeeks>())
            {
                var steps = week == TrainingWeeks.Week1
                    ? Enum.GetValues<WeeklyTaskStepTypeId>()
                    : new[] { WeeklyTaskStepTypeId.DizzinessSchool, WeeklyTaskStepTypeId.DizzinessTest };
                record.Weeks.Add(new StudyParticipantTrainingWeek
                {
                    WeekNumber = week,
                    StudyParticipantTrainingSteps = steps.Select(step => new StudyParticipantWeeklyTask
                    {
                        Id = ++_taskId, WeekNumber = week, WeeklyTaskStepTypeId = step
                    }).ToList()
                });
            }
            SetStartDate(record, record.StartDate);
            Participants.Add(record);
            return record;
        }

        public static void SetStartDate(ParticipantRecord record, DateTime startDate)
        {
            record.StartDate = startDate;
            foreach (var week in record.Weeks)
            {
                week.StartDateTime = startDate.AddDays(7 * ((int) week.WeekNumber - 1));
                week.StopDateTime = week.StartDateTime.Value.AddDays(7);
            }
        }

        /// <summary>
        /// The week that today falls in; after the sixth week, still the sixth.
        /// </summary>
        public static StudyParticipantTrainingWeek CurrentWeek(ParticipantRecord record) =>
            record.Weeks.LastOrDefault(week => week.StartDateTime <= DateTime.Now);

        /// <summary>
        /// Stores the tests, completes the week's dizziness test task and makes the week's program
        /// of the exercises rated above None.
        /// </summary>
        public void SaveDizzinessTests(List<DizzinessTest> tests)
        {
            if (tests.Count == 0 || Find(tests[0].UserId) is not { } record) return;
            var weekNumber = tests[0].WeekNumber;
            record.Tests.AddRange(tests);
            foreach (var task in record.Weeks.Single(w => w.WeekNumber == weekNumber).StudyParticipantTrainingSteps
                         .Where(t => t.WeeklyTaskStepTypeId == WeeklyTaskStepTypeId.DizzinessTest))
                task.Completed = true;
            record.Programs.RemoveAll(p => p.WeekNumber == weekNumber);
            record.Programs.AddRange(tests.Where(t => t.ExperiencedDizzinessId > ExperiencedDizzinessLevel.None)
                .Select(t => new TrainingProgram { UserId = t.UserId, WeekNumber = weekNumber, ExerciseType = t.ExerciseType }));
        }
    }
}
