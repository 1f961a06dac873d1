/*
 * Shows one week's dizziness-school content for the week and optional section given in the route.
 * Initialization subscribes to both view models' change events, converts the route values, picks
 * the section's text and then awaits the participant's current week. From then on every change
 * event re-renders the page until Dispose detaches the handlers. In the weekly-task flow, each
 * text of the week becomes a Wizard step and the last step ends in WeeklyTaskNavigation; otherwise
 * only the chosen section is shown with a back button. Weeks beyond the current one show a
 * localized refusal.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Extensions;
using DizzyApp.Core.Models;
using DizzyApp.ViewModels.Interfaces;
using DizzyApp.Components.Shared.Wizard;
using DizzyApp.Components.StudyParticipants.WeeklyTask;
using DizzyApp.Client.Shared;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.DizzinessSchool
{
    [Authorize]
    [Route("/participant/dizzinessschool/{weeknumber:int}/{section?}")]
    public class Detail : BasePage, IDisposable
    {
        /// <summary>
        /// Filled from the {weeknumber:int} route segment and cast to TrainingWeeks during
        /// initialization.
        /// </summary>
        [Parameter]
        public int WeekNumber { get; set; }
        /// <summary>
        /// Optional route segment, converted in OnInitializedAsync with 0 passed as the default
        /// value. A section of 0 selects the week's first text.
        /// </summary>
        [Parameter]
        public string Section { get; set; }
        
        [Inject] 
        private IDizzinessSchoolViewModel _viewModel { get; set; }
        
        [Inject]
        private IWeeklyTaskViewModel _weeklyTaskVm { get; set; }
        
        [Inject] 
        private NavigationManager _navigationManager { get; set; }
        
        [Inject] 
        private IStringLocalizer<Translation> GetTranslation { get; set; }
        
        private int SectionInt { get; set; }
        
        private TrainingWeeks NavigatedTrainingWeek { get; set; }
        
        private DizzinessSchoolTextWrapper CurrentTextWrapper { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            // While CurrentTrainingWeek is null, HasRightsToWeek returns false and the else-if
            // below is skipped too. Only the empty wrapper renders until a change event re-renders
            // the page.
            if (_viewModel.HasRightsToWeek(NavigatedTrainingWeek))
            {
                if (_viewModel.IsInWeeklyTaskFlow)
                {
                    builder.OpenComponent<WeeklyTaskHeader>(2);
                    builder.AddAttribute(3, "Header", _weeklyTaskVm?.ActiveStep?.Header);
                    builder.CloseComponent();
                    builder.OpenComponent<Wizard>(4);
                    builder.AddAttribute(5, "IsInWeeklyTaskFlow", true);
                    builder.AddAttribute(6, "WizardType", WizardType.DizzinessSchool);
                    builder.AddAttribute(7, "HideProgressBar", true);
                    builder.AddAttribute(8, "ChildContent", (RenderFragment)(stepsBuilder =>
                    {
                        // The index is copied into a local so each step's lambda captures its own
                        // value, not the shared loop variable.
                        for (var i = 0; i < WeekEnumTexts.GetDizzinessSchoolTexts(NavigatedTrainingWeek).Count; i++)
                        {
                            var index = i;
                            var currentWeekText = WeekEnumTexts.GetDizzinessSchoolTexts(NavigatedTrainingWeek)[i];
                            stepsBuilder.OpenComponent<WizardStep>(9);
                            stepsBuilder.AddAttribute(10, "Name", currentWeekText.Header);
                            stepsBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(stepBuilder =>
                            {
                                stepBuilder.OpenElement(12, "h1");
                                stepBuilder.AddContent(13, currentWeekText.Header);
                                stepBuilder.CloseElement();
                                stepBuilder.AddContent(14, new MarkupString(currentWeekText.Content));
                                // Only the final step carries WeeklyTaskNavigation; see
                                // IsLastStep.
                                if (IsLastStep(index))
                                {
                                    stepBuilder.OpenComponent<WeeklyTaskNavigation>(15);
                                    stepBuilder.CloseComponent();
                                }
                            }));
                            stepsBuilder.CloseComponent();
                        }
                    }));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenElement(16, "h1");
                    builder.AddContent(17, CurrentTextWrapper.Header);
                    builder.CloseElement();
                    builder.AddContent(18, new MarkupString(CurrentTextWrapper.Content));
                    builder.OpenComponent<NavigateBackBtn>(19);
                    builder.CloseComponent();
                }
            }
            else if (_viewModel.CurrentTrainingWeek?.WeekNumber != null)
            {
                // Example: with current week 2 and route week 4, the localized format gets "2" and
                // "4" for its two placeholders.
                builder.AddContent(20, string.Format(GetTranslation[Translation.DizzinessSchoolNotAllowed].Value,
                    $"{(int) _viewModel.CurrentTrainingWeek.WeekNumber}",
                    $"{(int) NavigatedTrainingWeek}"));
            }
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Subscribing before the await below means changes raised while loading re-render the
            // page.
            _viewModel.PropertyChanged += UpdateView;
            _weeklyTaskVm.PropertyChanged += UpdateView;
            _weeklyTaskVm.SetPosition(); //sets the step info for internal navigation in flow
            NavigatedTrainingWeek = (TrainingWeeks) WeekNumber;
            SectionInt = Section.ToIntWithDefaultValue(0);
            // Chosen once at initialization, not in OnParametersSet, so a later route-parameter
            // change on the same page instance leaves it unchanged. SectionInt must be a valid
            // index into the week's text list.
            CurrentTextWrapper = WeekEnumTexts.GetDizzinessSchoolTexts(NavigatedTrainingWeek)[SectionInt];
            await _viewModel.SetCurrentWeekForParticipant();
        }

        /// <summary>
        /// Detaches both handlers so the view models stop calling StateHasChanged on this page once
        /// it is removed.
        /// </summary>
        public void Dispose()
        {
            _viewModel.PropertyChanged -= UpdateView;
            _weeklyTaskVm.PropertyChanged -= UpdateView;
        }
        
        private void UpdateView(object sender, PropertyChangedEventArgs e)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Turns the zero-based index into a one-based position and compares it with the text
        /// count. For three texts, index 2 becomes 3, so the method returns true.
        /// </summary>
        private bool IsLastStep(int index)
        {
            index++;
            return index == WeekEnumTexts.GetDizzinessSchoolTexts(NavigatedTrainingWeek).Count;
        }
    }
}
