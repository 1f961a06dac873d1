/*
 * FAQ page for signed-in participants. Its code-behind only injects the translation localizer and
 * keeps no state or lifecycle logic of its own.
 */
using DizzyApp.Client.Shared;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.FAQ
{
    [Authorize]
    [Route("/participant/faq")]
    public partial class Index : BasePage
    {
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; } = null!;
    }
}
