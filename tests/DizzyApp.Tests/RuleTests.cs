/*
 * Checks, with xUnit, the rules that the participant flow and its supporting services keep: step
 * position, which weekly steps appear, week completion, dizziness test content, settings
 * validation and how HTTP failures are handled. Several tests resolve view models and services
 * through Get from the AppTest base and drive them through its shared Navigation and Store. The
 * HTTP tests instead build services over an HttpClient whose handler returns a canned response or
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DizzyApp.Client.Services;
using DizzyApp.Client.ViewModels;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.Core.Validators;
using DizzyApp.Translations.Resources;
using DizzyApp.ViewModels.Generators.Interfaces;
using DizzyApp.ViewModels.Interfaces;
using MatBlazor;
using Microsoft.Extensions.Logging;
using Xunit;

namespace DizzyApp.Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : AppTest
    {
        /// <summary>
        /// The position comes from the step query value, not from the path. After step=1 the active
        /// step is index 1 and the next path is index 2's. At step=2, the last of three,
        /// NextStepPath stays "/p2" rather than running past the end. The test calls SetPosition
        /// after each navigation so the view model reads the new address.
        /// </summary>
        [Fact]
        public void FlowFollowsTheStepInTheAddressAndStopsAtTheLast()
        {
            // The cast relies on the evaluation view model being a FlowBaseViewModel, which
            // exposes the step list and the position members.
            var flow = (FlowBaseViewModel) Get<IEvaluationViewModel>();
            // Three steps with paths "/p0", "/p1" and "/p2".
            flow.WeeklyTaskStepsList = Enumerable.Range(0, 3).Select(i => new WeeklyTaskSteps { NavigationPath = $"/p{i}" }).ToList();
            Assert.False(flow.IsInWeeklyTaskFlow);

            Navigation.NavigateTo("/p1?step=1");
            flow.SetPosition();
            Assert.True(flow.IsInWeeklyTaskFlow);
            Assert.Same(flow.WeeklyTaskStepsList[1], flow.ActiveStep);
            Assert.Equal("/p2", flow.NextStepPath);
            Assert.False(flow.IsLastStep);

            Navigation.NavigateTo("/p2?step=2");
            flow.SetPosition();
            Assert.True(flow.IsLastStep);
            Assert.Equal("/p2", flow.NextStepPath);
        }

        /// <summary>
        /// A new participant's weekly list holds the five listed paths in that order, with no
        /// dizziness test step. ReadyToDoDizzinessTest turns true only once the other tasks are
        /// done.
        /// </summary>
        [Fact]
        public async Task WeeklyTaskStepsLeaveOutTheTestWhichWaitsForTheOtherTasks()
        {
            var record = await SignInAsNewParticipant();
            var weeklyTask = Get<IWeeklyTaskViewModel>();

            await weeklyTask.Initialize();
            Assert.Equal(new[] { "/participant/abouttheresearch", "/participant/contact", "/participant/settings",
                "/participant/exerciseinformation", "/participant/dizzinessschool/1" }, weeklyTask.WeeklyTaskStepsList.Select(s => s.NavigationPath));
            Assert.False(weeklyTask.ReadyToDoDizzinessTest);

            // Every task except the dizziness test is marked done. Initialize runs again so that
            // the view model picks up the changed record.
            CompleteTasks(record, t => t.WeeklyTaskStepTypeId != WeeklyTaskStepTypeId.DizzinessTest);
            await weeklyTask.Initialize();
            Assert.True(weeklyTask.ReadyToDoDizzinessTest);
        }

        [Fact]
        public async Task WeekCountsAsCompletedOnlyWithTheTestDone()
        {
            var record = await SignInAsNewParticipant();
            var participant = Get<IStudyParticipantViewModel>();

            // With everything but the test done, the week must still count as incomplete.
            CompleteTasks(record, t => t.WeeklyTaskStepTypeId != WeeklyTaskStepTypeId.DizzinessTest);
            await participant.SetCurrentWeekForParticipant();
            Assert.False(participant.CompletedCurrentWeeksTasks);

            // A predicate that is always true also completes the dizziness test.
            CompleteTasks(record, t => true);
            await participant.SetCurrentWeekForParticipant();
            Assert.True(participant.CompletedCurrentWeeksTasks);
        }

        /// <summary>
        /// In week 1, with no programs, there is one step for each enum value in declaration order.
        /// In a later week only the programs' exercise types appear, and the user id and week are
        /// carried onto each step.
        /// </summary>
        [Fact]
        public void DizzinessTestHasEveryExerciseFirstThenThoseOfTheLatestProgram()
        {
            var mapper = Get<IDizzinessTestContentMapper>();

            var first = mapper.GenerateDizzinessTestSteps(TrainingWeeks.Week1, new List<TrainingProgram>(), "u");
            var later = mapper.GenerateDizzinessTestSteps(TrainingWeeks.Week2, new List<TrainingProgram>
            {
                new() { ExerciseType = DizzinessTestExercisesType.LyingDown }
            }, "u");

            Assert.Equal(Enum.GetValues<DizzinessTestExercisesType>(), first.Select(t => t.ExerciseType));
            Assert.Equal(DizzinessTestExercisesType.LyingDown, Assert.Single(later).ExerciseType);
            Assert.Equal(("u", TrainingWeeks.Week2), (later[0].UserId, later[0].WeekNumber));
        }

        /// <summary>
        /// Each row gives the channel, email, phone, consent and expected resource key, with null
        /// meaning the settings are valid. For example, an email channel with a valid address but
        /// no consent yields only ConsentRequired.
        /// </summary>
        [Theory]
        [InlineData(ContactChannel.None, null, null, false, null)]
        [InlineData(ContactChannel.Email, "anna@example.com", null, true, null)]
        [InlineData(ContactChannel.Email, "anna", null, true, nameof(Translation.InvalidEmail))]
        [InlineData(ContactChannel.Email, "", null, true, nameof(Translation.InvalidEmail))]
        [InlineData(ContactChannel.Email, "anna@example.com", null, false, nameof(Translation.ConsentRequired))]
        [InlineData(ContactChannel.Sms, null, "0701234567", true, null)]
        [InlineData(ContactChannel.Sms, null, "", true, nameof(Translation.TelephoneNumberRequired))]
        public void SettingsNeedTheChosenChannelsDetailsAndConsent(ContactChannel channel, string email, string phone,
            bool consent, string error)
        {
            var settings = new UserSettings
            {
                ContactChannel = channel, Email = email, TelephoneNumber = phone, ConsentStoringContactInformation = consent
            };

            // The message is looked up through the ResourceManager, so the comparison follows the
            // current culture. The whole sequence is compared, so any extra error fails the row.
            var expected = error == null ? Array.Empty<string>() : new[] { Translation.ResourceManager.GetString(error) };
            Assert.Equal(expected, new UserSettingsValidator().Validate(settings).Errors.Select(e => e.ErrorMessage));
        }

        /// <summary>
        /// A 500 response is absorbed by CreateNewAdmin, while a 409 becomes AlreadyExistException.
        /// </summary>
        [Fact]
        public async Task AdminDataServiceRaisesOnlyAConflict()
        {
            var failing = new AdminDataService(Answering(() => new HttpResponseMessage(HttpStatusCode.InternalServerError)));
            var conflict = new AdminDataService(Answering(() => new HttpResponseMessage(HttpStatusCode.Conflict)));

            await failing.CreateNewAdmin("anna@example.com");
            await Assert.ThrowsAsync<Core.Exceptions.AlreadyExistException>(() => conflict.CreateNewAdmin("anna@example.com"));
        }

        [Fact]
        public async Task ErrorLoggerShowsAToastAndPostsTheError()
        {
            var record = await SignInAsNewParticipant();

            // The logged exception carries a message that the stored error must contain.
            await Get<IErrorLogger>().LogErrorToBackend(new InvalidOperationException("broken page"));

            Assert.Equal(Translation.Error_Header, Assert.Single(((MatToaster) Get<IMatToaster>()).Toasts).Title);
            // Store is read under a lock on itself, so the check does not overlap other code that
            // locks it.
            lock (Store)
                Assert.Contains(Store.Errors, e => e.UserId == record.Participant.UserId && e.ExceptionMessage.Contains("broken page"));
        }

        /// <summary>
        /// Even when posting the error throws, LogErrorToBackend completes and the toast still
        /// appears.
        /// </summary>
        [Fact]
        public async Task ErrorLoggerDoesNotThrowWhenThePostFails()
        {
            // Only the HttpClient is replaced; every other dependency comes from the container.
            var logger = new ErrorLogger(Answering(() => throw new HttpRequestException("offline")), Navigation,
                Get<IMatToaster>(), Get<IAuthService>(), Get<ILogger<ErrorLogger>>());

            await logger.LogErrorToBackend(new InvalidOperationException("broken page"));

            Assert.Single(((MatToaster) Get<IMatToaster>()).Toasts);
        }

        /// <summary>
        /// The base address lets relative request URIs resolve; every request is answered by the
        /// given factory.
        /// </summary>
        private static HttpClient Answering(Func<HttpResponseMessage> answer) =>
            new(new AnsweringHandler(answer)) { BaseAddress = new Uri("http://localhost/") };

        private class AnsweringHandler : HttpMessageHandler
        {
            private readonly Func<HttpResponseMessage> _answer;

            public AnsweringHandler(Func<HttpResponseMessage> answer) => _answer = answer;

            /// <summary>
            /// The factory runs on each request, so each call gets a fresh response. A throwing
            /// factory throws from SendAsync itself instead of returning a faulted task.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token) =>
                Task.FromResult(_answer());
        }
    }
}
