/*
 * Sends the user to the login route as soon as it initializes, passing the current address so they
 * can return to it; renders nothing.
 */
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;

namespace DizzyApp.Client.Shared
{
    [Authorize]
    public class RedirectToLogin : ComponentBase
    {
        [Inject] NavigationManager Navigation { get; set; }

        [Inject] IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }

        protected override void OnInitialized()
        {
            // EscapeDataString encodes the whole URI, including its own ? and &, so it stays one
            // returnUrl value.
            Navigation.NavigateTo($"authentication/login?returnUrl={Uri.EscapeDataString(Navigation.Uri)}");
        }
    }
}
