/*
 * Renders a small MatBlazor list with one item whose label and action depend on authentication
 * state. Signed-in users see a translated log-out item, and everyone else sees a translated log-in
 * item. Clicking an item navigates to the matching authentication route. Logging out first records
 * sign-out state and only then navigates.
 */
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using System;
using System.Threading.Tasks;

namespace DizzyApp.Client.Shared
{
    [Authorize]
    public class MatRightMenuSmall : ComponentBase
    {
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] SignOutSessionStateManager SignOutManager { get; set; }
        [Inject] IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MatBlazor.MatList>(0);
            __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
                // AuthorizeView picks the Authorized or NotAuthorized fragment from the cascaded
                // authentication state, so the list shows exactly one item at a time.
                __builder2.OpenComponent<AuthorizeView>(2);
            __builder2.AddAttribute(3, "Authorized", (RenderFragment<AuthenticationState>)((context) => (__builder3) => {
                __builder3.OpenComponent<MatBlazor.MatListItem>(4);
                // The click handler is wrapped in an EventCallback bound to this component, so the
                // component re-renders once the task returned by LogOut completes.
                __builder3.AddAttribute<MouseEventArgs>(5, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, LogOut)));
                __builder3.AddAttribute(6, "ChildContent", (RenderFragment)((__builder4) => {
                    // The label is looked up in the localizer on every render, so it follows the
                    // current UI culture.
                    __builder4.AddContent(7, ((System.Func<string>)(() => GetTranslation[Translation.LogOut]))());
                }));
                __builder3.CloseComponent();
            }
));
            __builder2.AddAttribute(8, "NotAuthorized", (RenderFragment<AuthenticationState>)((context) => (__builder3) => {
                __builder3.OpenComponent<MatBlazor.MatListItem>(9);
                __builder3.AddAttribute<MouseEventArgs>(10, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, LogIn)));
                __builder3.AddAttribute(11, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddContent(12, ((System.Func<string>)(() => GetTranslation[Translation.LogIn]))());
                }));
                __builder3.CloseComponent();
            }
));
                __builder2.CloseComponent();
            }
));
            __builder.CloseComponent();
        }

        private async Task LogOut()
        {
            // This must be awaited before navigating, because the authentication logout page reads
            // the stored sign-out state to accept the request as one the app started.
            await SignOutManager.SetSignOutState();
            Navigation.NavigateTo("authentication/logout");
        }

        private void LogIn()
        {
            // The path is relative and resolves against the app's base URI; unlike
            // RedirectToLogin, it passes no returnUrl.
            Navigation.NavigateTo("authentication/login");
        }
    }
}
