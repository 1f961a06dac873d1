/*
 * Lists dizziness-school content week by week for the signed-in participant. OnInitialized
 * subscribes to the view model's change event, then OnInitializedAsync awaits the participant's
 * current week. The resulting notification re-renders the page, and Dispose detaches the handler.
 * Until CurrentTrainingWeek is set, a loading text is shown. After that, every week up to and
 * including the current one lists its texts as navigation buttons, and later weeks list only
 * headers without links.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DizzyApp.Client.Shared;
using DizzyApp.Components.Shared;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Extensions;
using DizzyApp.Translations.Resources;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.DizzinessSchool
{
    [Authorize]
    [Route("/participant/dizzinessschool")]
    public class Index : BasePage, IDisposable
    {
        [Inject] private IDizzinessSchoolViewModel _viewModel { get; set; }

        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.AddAttribute(1, "Title", GetTranslation[Translation.DizzinessSchool].Value);
            builder.CloseComponent();
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.OpenElement(4, "h1");
            builder.AddContent(5, GetTranslation[Translation.DizzinessSchool].Value);
            builder.CloseElement();
            builder.OpenElement(6, "p");
            builder.AddContent(7, GetTranslation[Translation.DizziniessSchoolText].Value);
            builder.CloseElement();
            // Null until SetCurrentWeekForParticipant has supplied a week, and both week lists
            // depend on it.
            if (_viewModel.CurrentTrainingWeek != null)
            {
                builder.OpenElement(8, "h2");
                builder.AddContent(9, GetTranslation[Translation.OpenInformation].Value);
                builder.CloseElement();
                // Enum.GetValues returns members in ascending value order, so parts appear in week
                // order. With current week Week3, every member up to Week3 is listed as open.
                foreach (var week in Enum.GetValues<TrainingWeeks>().Where(week => week <= _viewModel.CurrentTrainingWeek.WeekNumber))
                {
                    builder.OpenElement(10, "h3");
                    builder.AddContent(11, $"{GetTranslation[Translation.Part]} {(int) week}");
                    builder.CloseElement();
                    foreach (var text in WeekEnumTexts.GetDizzinessSchoolTexts(week))
                    {
                        builder.OpenComponent<NavigationButton>(12);
                        // The text's Path is appended to the school route. The result has to fit
                        // the Detail page's {weeknumber:int}/{section?} pattern to reach that
                        // page.
                        builder.AddAttribute(13, "Href", "/participant/dizzinessschool/" + text.Path);
                        builder.AddAttribute(14, "DisplayName", text.Header);
                        builder.CloseComponent();
                    }
                }
                // When the current week is Week6 the upcoming heading is left out. The loop below
                // still lists any members valued above the current week.
                if (_viewModel.CurrentTrainingWeek.WeekNumber != TrainingWeeks.Week6)
                {
                    builder.OpenElement(15, "h4");
                    builder.AddContent(16, GetTranslation[Translation.UpcomingInformation].Value);
                    builder.CloseElement();
                }
                // Future weeks show their text headers as plain h6 elements, without navigation.
                foreach (var week in Enum.GetValues<TrainingWeeks>().Where(week => week > _viewModel.CurrentTrainingWeek.WeekNumber))
                {
                    builder.OpenElement(17, "h3");
                    builder.AddContent(18, $"{GetTranslation[Translation.Part]} {(int) week}");
                    builder.CloseElement();
                    foreach (var text in WeekEnumTexts.GetDizzinessSchoolTexts(week))
                    {
                        builder.OpenElement(19, "h6");
                        builder.AddContent(20, text.Header);
                        builder.CloseElement();
                    }
                }
            }
            else
            {
                builder.OpenElement(21, "p");
                builder.AddContent(22, GetTranslation[Translation.Loading].Value);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            await _viewModel.SetCurrentWeekForParticipant();
        }

        /// <summary>
        /// Runs before OnInitializedAsync, so the subscription is in place before the awaited load
        /// raises its change notification.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            _viewModel.PropertyChanged += UpdateView;
        }

        public void Dispose()
        {
            _viewModel.PropertyChanged -= UpdateView;
        }

        private void UpdateView(object sender, PropertyChangedEventArgs e)
        {
            StateHasChanged();
        }
    }
}
