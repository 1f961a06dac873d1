/*
 * Renders the consent page for any signed-in participant, with no role required. It shows a title
 * taken from the WeeklyTask text, then a surface with a Consent heading and the ConsentText
 * resource.
 */
using DizzyApp.Client.Shared;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.Consent
{
    [Authorize]
    [Route("/participant/consent")]
    public class Index : BasePage
    {
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.AddAttribute(1, "Title", GetTranslation[Translation.WeeklyTask].Value);
            builder.CloseComponent();
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.OpenElement(4, "h1");
            builder.AddContent(5, GetTranslation[Translation.Consent].Value);
            builder.CloseElement();
            // MarkupString inserts the localized text as raw HTML instead of escaped text, so
            // markup in the resource is rendered.
            builder.AddContent(6, new MarkupString(GetTranslation[Translation.ConsentText].Value));
            builder.CloseElement();
        }
    }
}
