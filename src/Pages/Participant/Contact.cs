/*
 * Renders the localized contact page, with a title, a heading, the contact text and the weekly
 * task navigation, all inside one elevated content panel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DizzyApp.Client.Shared;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using DizzyApp.Components.StudyParticipants.WeeklyTask;
using Translation = DizzyApp.Translations.Resources.Translation;

namespace DizzyApp.Client.Pages.Participant
{
    [Authorize]
    [Route("/participant/contact")]
    public class Contact : BasePage
    {
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.AddAttribute(1, "Title", (string)GetTranslation[Translation.Contact]);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n\r\n");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.OpenElement(5, "h1");
            builder.AddContent(6, (string)GetTranslation[Translation.ContactHeader]);
            builder.CloseElement();
            builder.AddMarkupContent(7, "\r\n    ");
            // Like the heading, the text comes from a resource key, but here it is wrapped in
            // MarkupString. Any HTML in the translation is emitted unencoded, so links or line
            // breaks in it render as markup.
            builder.AddContent(8, new MarkupString(GetTranslation[Translation.ContactText]));
            builder.AddMarkupContent(9, "\r\n    ");
            // WeeklyTaskNavigation takes no parameters here and renders inside the panel.
            builder.OpenComponent<WeeklyTaskNavigation>(10);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
