/*
 * Renders the participant's program for the current week from the injected training program view
 * model, which supplies both the exercises and the user's notification times. A null or empty
 * program produces a not-found message with a link to the weekly session. Otherwise the page shows
 * a localized summary filled with two notification times, followed by an exercise listing.
 * PropertyChanged is subscribed in OnInitialized before the asynchronous Initialize call, and each
 * notification re-renders the page until Dispose detaches the handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DizzyApp.Client.Shared;
using DizzyApp.Components.Shared;
using DizzyApp.Translations.Resources;
using DizzyApp.ViewModels.Interfaces;

namespace DizzyApp.Client.Pages.Participant.TrainingProgram
{
    [Authorize]
    [Authorize(Roles = "StudyParticipant")]
    [Route("/participant/trainingprogram")]
    public class Index : BasePage, IDisposable
    {
        private const string CssScope = "b-qmfge5cp2h";

        [Inject]
        private ITrainingProgramViewModel _viewModel { get; set; }

        [Inject]
        private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            // The same localized title feeds both the title component and the h1 below.
            builder.AddAttribute(1, "Title", GetTranslation[Translation.ProgramOfTheWeek].Value);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n\r\n");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "h1");
            builder.AddAttribute(7, CssScope);
            builder.AddContent(8, GetTranslation[Translation.ProgramOfTheWeek].Value);
            builder.CloseElement();

            // Null and empty programs are handled alike, and both send the participant to the
            // weekly session instead.
            if (_viewModel.CurrentWeekTrainingProgram == null || !_viewModel.CurrentWeekTrainingProgram.Any())
            {
                builder.OpenElement(9, "p");
                builder.AddAttribute(10, "class", "translated");
                builder.AddAttribute(11, CssScope);
                builder.AddContent(12, GetTranslation[Translation.CouldNotFindTrainingProgram].Value);
                builder.CloseElement();
                builder.AddMarkupContent(13, "\r\n\t\t");
                builder.OpenComponent<NavigationRaisedButton>(14);
                builder.AddAttribute(15, "Href", "/participant/weeklytask");
                builder.AddAttribute(16, "DisplayName", GetTranslation[Translation.StartWeeklySession].Value);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(17, "p");
                builder.AddAttribute(18, CssScope);
                // The localized template receives the first and second notification times as its
                // two format arguments and is inserted as HTML.
                builder.AddContent(19, new MarkupString(string.Format(
                    GetTranslation[Translation.GeneratedTrainingProgramText].Value,
                    FormatNotificationTime(0),
                    FormatNotificationTime(1))));
                builder.CloseElement();
                builder.AddMarkupContent(20, "\r\n\t\t");

                builder.OpenElement(21, "h2");
                builder.AddAttribute(22, CssScope);
                builder.AddContent(23, GetTranslation[Translation.ExerciseToDoThisWeek].Value);
                builder.CloseElement();

                builder.OpenComponent<ExerciseListing>(24);
                builder.AddAttribute(25, "TrainingProgramMode", true);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Returns the notification time at the given position as two-digit hours and minutes. It
        /// falls back to the default TimeSpan, 00:00, when the list is null or too short. Example:
        /// with one stored time, index 0 yields that time and index 1 yields 00:00.
        /// </summary>
        private string FormatNotificationTime(int index)
        {
            var times = _viewModel.UserNotificationTimes;
            return times != null && times.Count() > index
                ? string.Format("{0:hh\\:mm}", times[index].Time)
                : string.Format("{0:hh\\:mm}", default(TimeSpan));
        }

        protected override async Task OnInitializedAsync()
        {
            // Base initialization runs first, then the view model loads. Any change it raises
            // reaches UpdateView, which was already attached in OnInitialized.
            await base.OnInitializedAsync();
            await _viewModel.Initialize();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            _viewModel.PropertyChanged += UpdateView;
        }

        public void Dispose()
        {
            // Detaches the handler so the view model no longer triggers renders on this disposed
            // page.
            _viewModel.PropertyChanged -= UpdateView;
        }

        private void UpdateView(object sender, PropertyChangedEventArgs e)
        {
            StateHasChanged();
        }
    }
}
