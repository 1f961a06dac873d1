/*
 * Shows the details of a single exercise. When the page initializes, the integer id from the route
 * is turned into a DizzinessTestExercisesType, and the localizer supplies the translated text.
 */
using DizzyApp.Client.Shared;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Extensions;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.ExcerciseInformation
{
    [Authorize]
    [Route("/participant/exerciseinformation/{id:int}")]
    public partial class Detail : BasePage
    {
        [Parameter] public int Id { get; set; }
        public DizzinessTestExercisesType ExerciseType { get; set; }
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; } = null!;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // The enum cast does no checking, so an id with no named member still produces an enum
            // value.
            ExerciseType = (DizzinessTestExercisesType) Id;
        }
    }
}
