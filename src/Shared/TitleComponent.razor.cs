/*
 * Sets the document title through a Title head component, using the translated application name
 * alone or followed by a dash and the Title parameter.
 */
using System;
using Microsoft.AspNetCore.Components;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web.Extensions.Head;

namespace DizzyApp.Client.Shared
{
    [Authorize]
    public class TitleComponent : ComponentBase
    {
        [Inject] IStringLocalizer<Translation> GetTranslation { get; set; }

        [Parameter]
        public string Title { get; set; }

        protected string GetTitle()
        {
            // Only null falls back to the bare name, so an empty Title still yields the name
            // followed by " - ". For example, an app name of "App" and a Title of "Settings" give
            // "App - Settings".
            if (Title != null)
                return $"{GetTranslation[Translation.AppName]} - {Title}";

            return $"{GetTranslation[Translation.AppName]}";
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent(0, typeof(Title));
            // GetTitle runs on each render, so a changed Title parameter updates the head title.
            __builder.AddAttribute(1, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(((System.Func<System.String>)(() => GetTitle()))()));
            __builder.CloseComponent();
        }
    }
}
