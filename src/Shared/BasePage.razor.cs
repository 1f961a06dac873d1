/*
 * Base class for pages: it records the current address in a shared page-history service when the
 * page initializes, and uses that history to go back. It requires an authorized user and renders
 * no markup of its own.
 */
using DizzyApp.Components.Shared;
using DizzyApp.Core.Helpers.Interfaces;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace DizzyApp.Client.Shared
{
    [Authorize]
    public class BasePage : BaseComponent
    {
        [Inject] protected NavigationManager NavManager { get; set; }
        [Inject] protected IPageHistoryState PageState { get; set; }

        [Inject] IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }

        public void GoBack()
        {
            // Passing false keeps navigation inside the client app instead of forcing a full page
            // reload.
            NavManager.NavigateTo(PageState.GetGoBackPage(), false);
        }


        protected override void OnInitialized()
        {
            base.OnInitialized();

            // A derived page that overrides OnInitialized without calling this base method never
            // records its address.
            PageState.AddPage(NavManager.Uri);
        }

        public bool CanGoBack
        {
            get
            {
                return PageState.CanGoBack();
            }
        }
    }
}
