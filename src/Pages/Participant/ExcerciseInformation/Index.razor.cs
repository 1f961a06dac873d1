/*
 * Exercise information overview page. On initialization it runs the base setup and then asks the
 * weekly task view model to set its position, and the localizer supplies the translated text.
 */
using DizzyApp.Client.Shared;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.ExcerciseInformation
{
    [Authorize]
    [Route("/participant/exerciseinformation")]
    public partial class Index : BasePage
    {
        [Inject] private IWeeklyTaskViewModel _weeklyTaskVm { get; set; } = null!;
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; } = null!;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            
            // This call runs every time the page initializes, with no condition, unlike on the
            // settings page.
            _weeklyTaskVm.SetPosition();
        }
    }
}
