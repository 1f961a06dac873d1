/*
 * Shows the localized information page about the balance control study, followed by the weekly
 * task navigation, inside one elevated content panel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DizzyApp.Client.Shared;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Translation = DizzyApp.Translations.Resources.Translation;
using MatBlazor;
using DizzyApp.Components.StudyParticipants.WeeklyTask;

namespace DizzyApp.Client.Pages.Participant
{
    [Authorize]
    [Route("/participant/abouttheresearch")]
    public class AboutTheResearch : BasePage
    {
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.AddAttribute(1, "Title", (string)GetTranslation[Translation.AboutTheResearch]);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n\r\n");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.OpenElement(5, "h1");
            builder.AddContent(6, (string)GetTranslation[Translation.BalanceControlStudyHeader]);
            builder.CloseElement();
            builder.AddMarkupContent(7, "\r\n\t");
            // The body text is wrapped in MarkupString, so it is written as raw HTML rather than
            // encoded text. Tags inside the translated resource render as elements, which lets the
            // text carry its own paragraphs and formatting.
            builder.AddContent(8, new MarkupString(GetTranslation[Translation.BalanceControlStudyText]));
            builder.AddMarkupContent(9, "\r\n\t");
            // The navigation component sits inside the panel, before its closing div.
            builder.OpenComponent<WeeklyTaskNavigation>(10);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
