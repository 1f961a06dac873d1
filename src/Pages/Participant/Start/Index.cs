/*
 * Renders the participant start page as a loading notice, a message that the sixth training week
 * is finished, or the weekly dashboard, depending on the injected view model. The view model is
 * also passed to child components as a cascading value, so they read the same state the page
 * branches on. OnInitialized subscribes to PropertyChanged before OnInitializedAsync loads the
 * current week, so each notification re-renders the page until Dispose removes the handler.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DizzyApp.Client.Shared;
using DizzyApp.Components.Shared;
using DizzyApp.Components.StudyParticipants.Start.Index;
using DizzyApp.Core.Enumerations;
using DizzyApp.Translations.Resources;
using DizzyApp.ViewModels.Interfaces;

namespace DizzyApp.Client.Pages.Participant.Start
{
    [Authorize]
    [Authorize(Roles = "StudyParticipant")]
    [Route("/participant")]
    public class Index : BasePage, IDisposable
    {
        /// <summary>
        /// Added as a bare attribute to each element this page emits, so styles scoped to this page
        /// match them.
        /// </summary>
        private const string CssScope = "b-uxo13wyw6b";

        [Inject]
        private IStudyParticipantViewModel _viewModel { get; set; }

        [Inject]
        private IStringLocalizer<Translation> GetTranslation { get; set; }

        /// <summary>
        /// The body is wrapped in a cascading value so the components rendered in BuildContent can
        /// receive this same view model instance.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\r\n");

            builder.OpenComponent<CascadingValue<IStudyParticipantViewModel>>(2);
            builder.AddAttribute(3, "Value", _viewModel);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildContent);
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.AddAttribute(7, CssScope);

            // A null current week is treated as not yet loaded, so only the loading text shows
            // until the week is set and a change notification re-renders the page.
            if (_viewModel.CurrentTrainingWeek == null)
            {
                builder.OpenElement(8, "p");
                builder.AddAttribute(9, CssScope);
                builder.AddContent(10, Translation.Loading);
                builder.CloseElement();
            }
            else if (_viewModel.CurrentTrainingWeek.WeekNumber == TrainingWeeks.Week6
                     && DateTime.Now > _viewModel.CurrentTrainingWeek.StopDateTime
                     && _viewModel.CurrentTrainingWeek.StopDateTime != DateTime.MinValue)
            {
                // Reached only when the current week is week six, its stop time has passed and
                // that stop time is set. The MinValue check matters because DateTime.Now is always
                // later than MinValue, so an unset stop date would otherwise show this view.
                // Example: week six ending yesterday shows it, while week six with no stop date
                // falls through to the dashboard.
                builder.OpenElement(11, "h1");
                builder.AddAttribute(12, CssScope);
                builder.AddContent(13, Translation.GoodJobHeader);
                builder.CloseElement();
                builder.AddMarkupContent(14, "\r\n                ");
                builder.OpenElement(15, "p");
                builder.AddAttribute(16, CssScope);
                builder.AddContent(17, Translation.FinishedSixthWeek);
                builder.CloseElement();
                builder.AddMarkupContent(18, "\r\n                ");
                builder.OpenElement(19, "p");
                builder.AddAttribute(20, CssScope);
                // MarkupString inserts the translated text as HTML instead of escaping it.
                builder.AddContent(21, new MarkupString(Translation.FinishedSixthWeekText));
                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<StartHeader>(22);
                builder.CloseComponent();
                builder.AddMarkupContent(23, "\r\n                ");
                builder.OpenComponent<IntroText>(24);
                builder.CloseComponent();
                // The completed-tasks flag picks between this link to the training program and the
                // weekly task wrapper below, so exactly one of the two appears.
                if (_viewModel.CompletedCurrentWeeksTasks)
                {
                    builder.OpenComponent<NavigationRaisedButton>(25);
                    builder.AddAttribute(26, "Href", "/participant/trainingprogram");
                    builder.AddAttribute(27, "DisplayName", GetTranslation[Translation.ParticipantStartTrainingProgramBtn].Value);
                    builder.CloseComponent();
                }
                builder.OpenElement(28, "h2");
                builder.AddAttribute(29, CssScope);
                builder.AddContent(30, GetTranslation[Translation.Week].Value);
                builder.CloseElement();
                builder.AddMarkupContent(31, "\r\n                ");
                builder.OpenComponent<WeekProgressBar>(32);
                builder.CloseComponent();
                if (!_viewModel.CompletedCurrentWeeksTasks)
                {
                    builder.OpenComponent<WeeklyTaskWrapper>(33);
                    builder.CloseComponent();
                }
                builder.OpenComponent<IndexDizzinessSchool>(34);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Because OnInitialized runs first and attaches UpdateView, any PropertyChanged raised
            // while the current week loads re-renders the page.
            await _viewModel.SetCurrentWeekForParticipant();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            _viewModel.PropertyChanged += UpdateView;
        }

        public void Dispose()
        {
            // Detaches the handler so later view model notifications do not call StateHasChanged
            // on this disposed page.
            _viewModel.PropertyChanged -= UpdateView;
        }

        private void UpdateView(object sender, PropertyChangedEventArgs e)
        {
            // Any property change, whatever its name, causes a full re-render.
            StateHasChanged();
        }
    }
}
