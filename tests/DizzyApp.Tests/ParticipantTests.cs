/*
 * These tests walk a new participant through the participant pages, backed by the shared store.
 * Each test signs in a fresh participant and often changes that participant's record first. It may
 * complete tasks, add reminder times or save ratings, and then renders a page. Checks on saved
 * data read the same record object that Store.Find returned, so they see what the pages wrote
 * through the backend. A page is rendered again after the record changes, because it loads its
 * data when it renders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using DizzyApp.Client.Pages.Participant;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Server;
using DizzyApp.Translations.Resources;
using MatBlazor;
using Xunit;
using Start = DizzyApp.Client.Pages.Participant.Start.Index;
using WeeklyTask = DizzyApp.Client.Pages.Participant.WeeklyTasks.Index;
using Settings = DizzyApp.Client.Pages.Participant.Settings.Index;
using TestPage = DizzyApp.Client.Pages.Participant.DizzinessTest.Index;
using TrainingProgramPage = DizzyApp.Client.Pages.Participant.TrainingProgram.Index;

namespace DizzyApp.Tests
{
    public class ParticipantTests : AppTest
    {
        [Fact]
        public async Task StartShowsTheWeekAndTheProgramOnceTheWeekIsDone()
        {
            var record = await SignInAsNewParticipant();

            var open = Render<Start>();
            open.WaitForAssertion(() => Assert.Contains(string.Format(Translation.WeekOfWeeks, 1), open.Markup), Wait);
            // Week 1's tasks are not done yet, so the start page must not link to the training
            // program.
            Assert.Empty(open.FindAll("a[href='/participant/trainingprogram']"));

            // Every week 1 task is marked done directly in the record, and a new render of the
            // start page then shows the program link.
            CompleteTasks(record, _ => true);
            var done = Render<Start>();
            done.WaitForAssertion(() => Assert.Single(done.FindAll("a[href='/participant/trainingprogram']")), Wait);
        }

        [Fact]
        public async Task WeeklyTaskListsStepsWithMarksAndKeepsTheTestClosed()
        {
            var record = await SignInAsNewParticipant();
            // Only the contact task is completed. It is the second step in the list, which is
            // index 1.
            CompleteTasks(record, t => t.WeeklyTaskStepTypeId == WeeklyTaskStepTypeId.Contact);

            var cut = Render<WeeklyTask>();

            cut.WaitForAssertion(() => Assert.Equal(5, cut.FindAll("a[href*='?step=']").Count), Wait);
            // The badges spell each step's number in Swedish. The completed step shows the check
            // glyph instead.
            Assert.Equal(new[] { "Ett", MatIconNames.Check, "Tre", "Fyra", "Fem" }, cut.FindAll(".fab-status").Select(b => b.TextContent));
            // The step in the query string counts from zero, so contact, the second link, carries
            // step=1.
            Assert.Equal("/participant/contact?step=1", cut.FindAll("a[href*='?step=']")[1].GetAttribute("href"));
            // The dizziness test link must be rendered disabled and marked as such for assistive
            // technology.
            Assert.Equal("true", cut.Find("a.disabled").GetAttribute("aria-disabled"));
        }

        [Fact]
        public async Task WeeklyTaskNextCompletesTheStepAndOpensTheNext()
        {
            var record = await SignInAsNewParticipant();
            Navigation.NavigateTo("/participant/contact?step=1");

            var cut = Render<Contact>();
            cut.WaitForElement("button", Wait).Click();

            // Next on step 1 must mark task index 1 done in the store and then open settings at
            // step 2.
            cut.WaitForAssertion(() => Assert.Equal("http://localhost/participant/settings?step=2", Navigation.Uri), Wait);
            Assert.True(record.Weeks[0].StudyParticipantTrainingSteps[1].Completed);
        }

        [Fact]
        public async Task SettingsLoadRefuseAnInvalidEmailAndSave()
        {
            var record = await SignInAsNewParticipant();
            // The reminder time is put in the record before rendering, so the page must load it
            // and show it as "07:30".
            record.Settings.NotificationTimes.Add(new UserNotificationTime { Time = new TimeSpan(7, 30, 0) });

            var cut = Render<Settings>();
            cut.WaitForAssertion(() => Assert.Equal("07:30", cut.Find("input[type=time]").GetAttribute("value")), Wait);
            // The form is built again once the loaded settings are in place; choose the channel until it holds.
            cut.WaitForAssertion(() =>
            {
                // Radio buttons are picked by the ContactChannel value as an index. The email
                // field exists only once Email is chosen.
                cut.FindAll("input[type=radio]")[(int) ContactChannel.Email].Change(true);
                cut.Find("input[type=email]");
            }, Wait);
            cut.Find("input[type=email]").Change("not an email");
            cut.Find("input[type=checkbox]").Change(true);
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Equal(Translation.InvalidEmail, Assert.Single(cut.FindAll(".validation-errors li")).TextContent), Wait);
            // The invalid address must not reach the store.
            Assert.Null(record.Settings.Email);

            cut.Find("input[type=email]").Change("anna@example.com");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains(Translation.SettingsHaveBeenSaved, cut.Find(".mat-snackbar").TextContent), Wait);
            // After a valid submit the snackbar confirms the save, and the record holds the new
            // address.
            Assert.Equal("anna@example.com", record.Settings.Email);
        }

        [Fact]
        public async Task JumpToWeekMovesTheParticipantsWeek()
        {
            var record = await SignInAsNewParticipant();

            var cut = Render<Settings>();
            cut.WaitForElement("input[type=radio]", Wait);
            // Choosing week 3 and jumping must move the start date back. Week 3 starts at
            // StartDate + 7 * (3 - 1) days, so that day must be no later than now for CurrentWeek
            // to give Week3.
            cut.Find("select").Change("3");
            cut.FindAll("button").Single(b => b.TextContent == Translation.JumpToWeek).Click();

            cut.WaitForAssertion(() => Assert.Contains("Hoppat till vecka 3",
                ((MatToaster) Get<IMatToaster>()).Toasts.Select(t => t.Message)), Wait);
            Assert.Equal(TrainingWeeks.Week3, Store.CurrentWeek(record).WeekNumber);
        }

        [Fact]
        public async Task DizzinessTestSavesTheRatingsAsTheWeeksProgram()
        {
            var record = await SignInAsNewParticipant();

            var cut = Render<TestPage>();
            // The four ratings go to the exercises in the order the page shows them. The last
            // page's button reads Save instead of Next.
            foreach (var level in new[] { ExperiencedDizzinessLevel.Severe, ExperiencedDizzinessLevel.None,
                         ExperiencedDizzinessLevel.Moderate, ExperiencedDizzinessLevel.None })
            {
                cut.WaitForElement("input[type=radio]", Wait);
                // Each rating's enum value is used as the index of its radio button.
                cut.FindAll("input[type=radio]")[(int) level].Change(true);
                cut.FindAll("button").Single(b => b.TextContent == Translation.Next || b.TextContent == Translation.Save).Click();
            }

            cut.WaitForAssertion(() => Assert.Equal("http://localhost/participant/trainingprogram", Navigation.Uri), Wait);
            // SaveDizzinessTests keeps only ratings above None. Here Severe and Moderate are kept,
            // which gives the first and third exercises in that order.
            Assert.Equal(new[] { DizzinessTestExercisesType.HeadRotation, DizzinessTestExercisesType.TurningAround },
                record.Programs.Select(p => p.ExerciseType));
            Assert.True(record.Weeks[0].StudyParticipantTrainingSteps.Single(t =>
                t.WeeklyTaskStepTypeId == WeeklyTaskStepTypeId.DizzinessTest).Completed);
        }

        [Fact]
        public async Task TrainingProgramShowsTheExercisesAndReminderTimesOrHowToGetThem()
        {
            var record = await SignInAsNewParticipant();

            var empty = Render<TrainingProgramPage>();
            empty.WaitForAssertion(() => Assert.Contains(Translation.CouldNotFindTrainingProgram, empty.Markup), Wait);
            // With no program yet, the page must say so and link to the weekly task.
            Assert.Single(empty.FindAll("a[href='/participant/weeklytask']"));

            record.Settings.NotificationTimes.AddRange(new[] { new UserNotificationTime { Time = new TimeSpan(8, 0, 0) },
                new UserNotificationTime { Time = new TimeSpan(18, 30, 0) } });
            // The store is locked because its callers are expected to lock it. A Mild rating is
            // above None, so a LyingDown program is made for week 1.
            lock (Store)
                Store.SaveDizzinessTests(new List<DizzinessTest> { new() { UserId = record.Participant.UserId,
                    WeekNumber = TrainingWeeks.Week1, ExerciseType = DizzinessTestExercisesType.LyingDown,
                    ExperiencedDizzinessId = ExperiencedDizzinessLevel.Mild } });
            var cut = Render<TrainingProgramPage>();
            // Both reminder times must appear in the program text, formatted as hours and minutes.
            cut.WaitForAssertion(() => Assert.Contains(string.Format(Translation.GeneratedTrainingProgramText, "08:00", "18:30"), cut.Markup), Wait);
            // The LyingDown exercise must link to its information page, which has id 4.
            Assert.Single(cut.FindAll("a[href='/participant/exerciseinformation/4']"));
        }
    }
}
