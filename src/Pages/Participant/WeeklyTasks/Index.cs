/*
 * Shows the current training week's task list and a button to start the dizziness test, driven by
 * an injected weekly-task view model. The component subscribes to the model's PropertyChanged in
 * OnInitialized and then awaits the model's Initialize in OnInitializedAsync. It rerenders
 * whenever a property changes, so asynchronously loaded data appears without further calls. Until
 * the current training week is set, only a loading message is shown, and Dispose removes the
 * subscription.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using DizzyApp.Components.StudyParticipants.WeeklyTask;
using Microsoft.AspNetCore.Components.Authorization;
using MatBlazor;
using DizzyApp.Client.Shared;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using DizzyApp.Core.Extensions;
using Translation = DizzyApp.Translations.Resources.Translation;

namespace DizzyApp.Client.Pages.Participant.WeeklyTasks
{
    [Authorize]
    [Route("/participant/weeklytask")]
    public class Index : BasePage, IDisposable
    {
       
        [Inject] private DizzyApp.ViewModels.Interfaces.IWeeklyTaskViewModel _viewModel { get; set; }

        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<TitleComponent>(0);
			builder.AddAttribute(1, "Title", (string)GetTranslation[Translation.WeeklyTask]);
			builder.CloseComponent();
			builder.AddMarkupContent(2, "\r\n\r\n");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
			builder.AddAttribute(5, "b-la2snhd0fd");
			// The null-conditional also covers a missing view model. Any render that happens
			// before Initialize sets the week takes this branch and shows the loading text.
			if (_viewModel?.CurrentTrainingWeek == null)
			{
				builder.OpenElement(6, "p");
				builder.AddAttribute(7, "b-la2snhd0fd");
				builder.AddContent(8, (string)GetTranslation[Translation.Loading]);
				builder.CloseElement();
			}
			else
			{
				builder.OpenElement(9, "h1");
				builder.AddAttribute(10, "b-la2snhd0fd");
				builder.AddContent(11, WeekEnumTexts.WeekHeader(_viewModel.CurrentTrainingWeek.WeekNumber));
				builder.CloseElement();
				builder.AddMarkupContent(12, "\r\n\t\t");
				builder.OpenElement(13, "p");
				builder.AddAttribute(14, "b-la2snhd0fd");
				builder.AddContent(15, WeekEnumTexts.GetWeeklyTaskSummary(_viewModel.CurrentTrainingWeek.WeekNumber));
				builder.CloseElement();
				builder.AddMarkupContent(16, "\r\n\t\t");
				builder.OpenElement(17, "h2");
				builder.AddAttribute(18, "b-la2snhd0fd");
				builder.AddContent(19, WeekEnumTexts.GetWeeklyTaskSubHeader(_viewModel.CurrentTrainingWeek.WeekNumber));
				builder.CloseElement();

				// If the step list is null, Count is null and the comparison is false, so no steps
				// render; the week heading above still does.
				for (int index = 0; index < _viewModel.WeeklyTaskStepsList?.Count; index++)
				{
					// step and text are declared inside the loop so each iteration's fragments
					// capture their own values instead of the last ones.
					var step = _viewModel.WeeklyTaskStepsList[index];
					builder.OpenElement(20, "div");
					builder.AddAttribute(21, "class", "button-wrapper");
					builder.AddAttribute(22, "b-la2snhd0fd");
					// The badge label uses the one-based position while the link uses the
					// zero-based index. For example, the third step has a label built from 3 and
					// links with ?step=2.
					string text = Number2String(index + 1, true);
					if (step.Completed)
					{
						builder.OpenComponent<MatThemeProvider>(23);
						builder.AddAttribute(24, "Theme", GreenSecondary);
						builder.AddAttribute(25, "ChildContent", (RenderFragment)(content =>
						{
							content.OpenComponent<MatFAB>(26);
							content.AddAttribute(27, "Class", "fab-status");
							content.AddAttribute(28, "Icon", MatIconNames.Check);
							content.CloseComponent();
						}));
						builder.CloseComponent();
					}
					else
					{
						builder.OpenComponent<MatThemeProvider>(29);
						builder.AddAttribute(30, "Theme", DefaultFabTheme);
						builder.AddAttribute(31, "ChildContent", (RenderFragment)(content =>
						{
							content.OpenComponent<MatFAB>(32);
							content.AddAttribute(33, "Class", "fab-status");
							content.AddAttribute(34, "ChildContent", (RenderFragment)(label => label.AddContent(35, text)));
							content.CloseComponent();
						}));
						builder.CloseComponent();
					}
					builder.OpenComponent<NavLink>(36);
					builder.AddAttribute(37, "href", $"{step.NavigationPath}?step={index}");
					builder.AddAttribute(38, "ChildContent", (RenderFragment)(content => content.AddContent(39, step.Header)));
					builder.CloseComponent();
					builder.CloseElement();
				}

				builder.OpenComponent<MatButtonLink>(40);
				builder.AddAttribute(41, "Href", "/participant/dizzinesstest");
				builder.AddAttribute(42, "Class", "normal");
				builder.AddAttribute(43, "Raised", true);
				// The button is disabled exactly when ReadyToDoDizzinessTest is false.
				builder.AddAttribute(44, "Disabled", !_viewModel.ReadyToDoDizzinessTest);
				builder.AddAttribute(45, "ChildContent", (RenderFragment)(content =>
					content.AddContent(46, (string)GetTranslation[Translation.DoDizzinessTest])));
				builder.CloseComponent();
			}
			builder.CloseElement();
		}

		/// <summary>
		/// This runs after OnInitialized in the component lifecycle, so the PropertyChanged handler
		/// is already attached when Initialize changes the model.
		/// </summary>
		protected override async Task OnInitializedAsync()
        {
            await _viewModel.Initialize();
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
			_viewModel.PropertyChanged += UpdateView;
		}

		public void Dispose()
        {
			// Removing the handler stops a view model that outlives this page from keeping a
			// reference to it and calling StateHasChanged on a disposed component.
			_viewModel.PropertyChanged -= UpdateView;
		}

		private void UpdateView(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Any property change triggers a full rerender, whichever property changed.
			StateHasChanged();
		}
    }
}
