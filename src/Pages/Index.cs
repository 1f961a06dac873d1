/*
 * Builds the home page and chooses its content by the user's role through three independent
 * AuthorizeView blocks. Study participants get the participant start component, admins get
 * participant management, and visitors who are not signed in get a localized welcome with a
 * sign-in button. The blocks do not exclude each other: a user holding both roles sees both
 * sections, and a signed-in user with neither role sees only the title.
 */
using System;
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DizzyApp.Client.Pages.Participant.Start;
using DizzyApp.Components.StudyParticipants;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MatBlazor;
using DizzyApp.Client.Shared;
using Translation = DizzyApp.Translations.Resources.Translation;

namespace DizzyApp.Client.Pages
{
    [Authorize]
    [AllowAnonymous]
    [Route("/")]
    public class Index : BasePage
    {
        
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.AddAttribute(1, "Title", (string)GetTranslation[Translation.AppName]);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n\r\n");
            builder.OpenComponent<AuthorizeView>(3);
            builder.AddAttribute(4, "Roles", "StudyParticipant");
            builder.AddAttribute(5, "Authorized", (RenderFragment<AuthenticationState>)(context => content =>
            {
                // Participant.Start.Index is written with its namespace because this page class is
                // also named Index.
                content.OpenComponent<Participant.Start.Index>(6);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\r\n");
            builder.OpenComponent<AuthorizeView>(8);
            builder.AddAttribute(9, "Roles", "Admin");
            builder.AddAttribute(10, "Authorized", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.OpenComponent<Admin.ManageParticipants>(11);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\r\n");
            // This view sets no Roles, so any authenticated user counts as authorized. Its
            // NotAuthorized fragment therefore appears only to visitors who are not signed in, and
            // it has no Authorized fragment to show anything otherwise.
            builder.OpenComponent<AuthorizeView>(13);
            builder.AddAttribute(14, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.OpenElement(15, "div");
                content.AddAttribute(16, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
                content.OpenElement(17, "h1");
                content.AddContent(18, (string)GetTranslation[Translation.StartpageHeader]);
                content.CloseElement();
                content.AddMarkupContent(19, "\r\n\t\t\t");
                content.OpenElement(20, "p");
                content.AddContent(21, (string)GetTranslation[Translation.StartpageText]);
                content.CloseElement();
                content.AddMarkupContent(22, "\r\n\t\t\t");
                content.OpenComponent<MatButtonLink>(23);
                content.AddAttribute(24, "Raised", true);
                // The link goes to the authentication route with the login action, which the
                // authentication page passes to the remote authenticator to start sign-in.
                content.AddAttribute(25, "Href", "/authentication/login");
                content.AddAttribute(26, "ChildContent", (RenderFragment)(label =>
                    label.AddContent(27, (string)GetTranslation[Translation.LogIn])));
                content.CloseComponent();
                content.AddMarkupContent(28, "\r\n\t\t\t");
                content.OpenElement(29, "p");
                content.AddAttribute(30, "style", "margin-top: 0.5rem");
                // The inline top margin separates the supported-browser note from the raised
                // button above it.
                content.AddContent(31, (string)GetTranslation[Translation.SupportedBrowserText]);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
	}
}
