/*
 * Runs the week's dizziness test page. It initializes the base page first and then the view model.
 * On saving, it stores the results before it moves to the training program page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DizzyApp.Client.Shared;
using DizzyApp.Core.Enumerations;
using DizzyApp.Translations.Resources;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace DizzyApp.Client.Pages.Participant.DizzinessTest
{
    /// <summary>
    /// The week's dizziness test: one wizard step per exercise, each rated from no dizziness up;
    /// saving makes the week's training program.
    /// </summary>
    [Authorize]
    [Route("/participant/dizzinesstest")]
    public partial class Index : BasePage
    {
        [Inject] private IDizzinessTestViewModel _vm { get; set; } = null!;
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; } = null!;

        /// <summary>
        /// Every ExperiencedDizzinessLevel as a nullable int, 0 to 3 in declaration order, to match
        /// the nullable ExperiencedDizzinessLevelInt of each test, which stays null until it is
        /// rated.
        /// </summary>
        private readonly List<int?> _levels =
            Enum.GetValues<ExperiencedDizzinessLevel>().Select(level => (int?) level).ToList();

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            await _vm.Init();
        }

        /// <summary>
        /// Navigation waits for the save to finish, so an exception from the save keeps the user on
        /// this page.
        /// </summary>
        private async Task SaveDizzinessTest()
        {
            await _vm.SaveDizzinessTest();
            NavManager.NavigateTo("/participant/trainingprogram");
        }
    }
}
