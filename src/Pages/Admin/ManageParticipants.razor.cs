/*
 * Renders the participant-management page: a title from the localized ManageUsers text, then a
 * styled surface with an AuthorizeView for the Admin role. Users in that role see
 * ListStudyParticipantComponent, and everyone else sees the localized not-authorized text. The
 * route itself accepts only signed-in Admin users.
 */
using DizzyApp.Client.Shared;
using DizzyApp.Components.Admin;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Admin
{
    /// <summary>
    /// Both attributes must pass: an authenticated user who is also in the Admin role.
    /// </summary>
    [Authorize]
    [Authorize(Roles = "Admin")]
    [Route("/manageparticipants")]
    public class ManageParticipants : BasePage
    {
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TitleComponent>(0);
            builder.AddAttribute(1, "Title", GetTranslation[Translation.ManageUsers].Value);
            builder.CloseComponent();
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
            builder.OpenComponent<AuthorizeView>(4);
            builder.AddAttribute(5, "Roles", "Admin");
            // Sequence numbers are fixed literals so Blazor's diff can match frames between
            // renders. Each call site needs its own constant value.
            builder.AddAttribute(6, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
            {
                authorizedBuilder.OpenComponent<ListStudyParticipantComponent>(7);
                authorizedBuilder.CloseComponent();
            }));
            builder.AddAttribute(8, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
            {
                notAuthorizedBuilder.OpenElement(9, "p");
                notAuthorizedBuilder.AddContent(10, GetTranslation[Translation.Notauthorized].Value);
                notAuthorizedBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
