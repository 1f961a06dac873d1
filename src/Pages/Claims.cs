/*
 * Shows the signed-in user's claims as a bulleted list of type and value pairs, or a prompt to
 * sign in when no user is authenticated. AuthorizeView supplies the authentication state, and the
 * Authorized fragment reads the claims from that state on each render rather than from a stored
 * field.
 */
using System;
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using DizzyApp.Client.Shared;
using Translation = DizzyApp.Translations.Resources.Translation;


namespace DizzyApp.Client.Pages
{
	[Authorize]
	[Route("/claims")]
	public class Claims : BasePage
	{
		
		[Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<TitleComponent>(0);
			// The title and heading are fixed text, unlike the localized titles on the other
			// pages.
			builder.AddAttribute(1, "Title", "Claims");
			builder.CloseComponent();
			builder.AddMarkupContent(2, "\r\n");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "base-content-wrapper mat-elevation-z5 mdc-theme--surface");
			builder.AddMarkupContent(5, "<h3>Claims</h3>\r\n\t");
			builder.OpenComponent<AuthorizeView>(6);
			builder.AddAttribute(7, "Authorized", (RenderFragment<AuthenticationState>)(context => content =>
			{
				content.AddMarkupContent(8, "<p>Dina claims är:</p>\r\n\t\t\t");
				content.OpenElement(9, "ul");
				// Each claim becomes one list item in enumeration order, so a repeated claim type
				// appears once per claim and a user with no claims gets an empty list. The loop
				// reuses sequence numbers 10 to 14 on every pass.
				foreach (Claim claim in context.User.Claims)
				{
					content.OpenElement(10, "li");
					content.OpenElement(11, "b");
					content.AddContent(12, claim.Type);
					content.CloseElement();
					content.AddContent(13, ": ");
					content.AddContent(14, claim.Value);
					content.CloseElement();
				}
				content.CloseElement();
			}));
			builder.AddAttribute(15, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => content =>
				content.AddMarkupContent(16, "<p>Du är inte inloggad. Logga in för att få claims</p>")));
			builder.CloseComponent();
			builder.CloseElement();
		}
	}
}
