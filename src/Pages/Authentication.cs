/*
 * Renders the sign-in and sign-out callback page for the action named in the URL. It hands the
 * whole flow to RemoteAuthenticatorView and supplies localized text for each phase. The Action
 * route value is passed through unchanged, so the view decides which phase to run, and each
 * fragment only swaps in a translated string.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Translation = DizzyApp.Translations.Resources.Translation;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages
{
    [Authorize]
    [AllowAnonymous]
	[Route("/authentication/{action}")]
	public class Authentication : ComponentBase
	{
		
		[Parameter] public string Action { get; set; }
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Sequence numbers are fixed literals so the renderer can match frames between
			// renders. Each attribute and fragment keeps its own number, even inside nested
			// fragments.
			builder.OpenComponent<RemoteAuthenticatorView>(0);
			// Action comes from the {action} route segment, such as login in
			// /authentication/login, and selects the phase the view runs.
			builder.AddAttribute(1, "Action", Action);
			builder.AddAttribute(2, "LoggingIn", (RenderFragment)(content =>
				content.AddContent(3, (string)GetTranslation[Translation.LoggingIn])));
			builder.AddAttribute(4, "CompletingLoggingIn", (RenderFragment)(content =>
				content.AddContent(5, (string)GetTranslation[Translation.CompletingLoggingIn])));
			builder.AddAttribute(6, "LogInFailed", (RenderFragment<string>)(message => content =>
				content.AddContent(7, (string)GetTranslation[Translation.LogInFailed])));
			builder.AddAttribute(8, "LogOut", (RenderFragment)(content =>
				content.AddContent(9, (string)GetTranslation[Translation.LoggingOut])));
			builder.AddAttribute(10, "CompletingLogOut", (RenderFragment)(content =>
				content.AddContent(11, (string)GetTranslation[Translation.CompletingLogOut])));
			builder.AddAttribute(12, "LogOutFailed", (RenderFragment<string>)(message => content =>
				content.AddContent(13, (string)GetTranslation[Translation.LogOutFailed])));
			builder.AddAttribute(14, "LogOutSucceeded", (RenderFragment)(content =>
				content.AddContent(15, (string)GetTranslation[Translation.LogOutSucceeded])));
			builder.CloseComponent();
		}
	}
}
