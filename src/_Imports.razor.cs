/*
 * Declares an authorization-requiring class holding an injected translation localizer and an
 * Execute method that does nothing.
 */
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;

namespace DizzyApp.Client
{
    [Authorize]
    public class _Imports 
    {
        protected void Execute() { }

        [Inject] IStringLocalizer<Translation> GetTranslation { get; set; }

    }
}
