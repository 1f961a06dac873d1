/*
 * Renders a localized page-not-found heading and message, centered inside a full-width grid cell.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MatBlazor;
using Translation = DizzyApp.Translations.Resources.Translation;
using DizzyApp.Client.Shared;

namespace DizzyApp.Client.Pages
{
    /// <summary>
    /// The component declares no route of its own, so it appears only where another component
    /// places it.
    /// </summary>
    [Authorize]
    public class PageNotFound : ComponentBase
    {
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Three nested divs form the grid, the inner grid and a cell spanning all twelve
            // columns. The three CloseElement calls at the end must match these opens in reverse
            // order, or later content would land inside the grid.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mat-layout-grid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "mat-layout-grid-inner");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "mat-layout-grid-cell-span-12");
            builder.OpenElement(6, "h1");
            builder.AddAttribute(7, "class", "text-center");
            builder.AddContent(8, (string)GetTranslation[Translation.Header_PageNotFound]);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n            ");
            builder.OpenElement(10, "p");
            builder.AddAttribute(11, "class", "text-center");
            builder.AddContent(12, (string)GetTranslation[Translation.Error_PageNotFound]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
	}
}
