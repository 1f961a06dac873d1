/*
 * Settings form for participants. It binds an EditContext to the user settings view model,
 * re-renders whenever either view model raises PropertyChanged, and saves after validation.
 * Initialization runs in two stages: the synchronous stage wires the event handlers and the
 * channel options, and the async stage loads the view model and rebuilds the context. Dispose must
 * run to unhook the handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Blazored.FluentValidation;
using DizzyApp.Core.Models;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MatBlazor;
using DizzyApp.ViewModels.Interfaces;
using DizzyApp.Client.Shared;

namespace DizzyApp.Client.Pages.Participant.Settings
{
    [Authorize]
    [Route("/participant/settings")]
    public partial class Index : BasePage, IDisposable
    {
        [Inject] private NavigationManager _navigationManager { get; set; } = null!;
        [Inject] private IUserSettingsViewModel _vm { get; set; } = null!;
        [Inject] private IWeeklyTaskViewModel _weeklyTaskVm { get; set; } = null!;
        [Inject] private IStringLocalizer<Translation> GetTranslation { get; set; } = null!;
        /// <summary>
        /// Holds every defined ContactChannel value and is filled once in OnInitialized.
        /// </summary>
        private readonly List<ContactChannel?> _contactChannels = new();
        
        private bool _showSettingsSaved;
        private string _jumpToWeek = "1";
        private FluentValidationValidator _fluentValidationValidator = null!;
        private EditContext _editContext = null!;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            
            // Gives the form a context before the async load finishes; the context is rebuilt
            // after InitViewModel.
            _editContext = new EditContext(_vm.UserSettings);
            _vm.PropertyChanged += UpdateView;
            _weeklyTaskVm.PropertyChanged += UpdateView;
            foreach (var contactChannel in Enum.GetValues<ContactChannel>())
            {
                _contactChannels.Add(contactChannel);
            }
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            
            await _vm.InitViewModel();
            // The position is set only when the settings were opened within the weekly task flow.
            if (_vm.IsInWeeklyTaskFlow)
            {
                _weeklyTaskVm.SetPosition();
            }

            _editContext = new EditContext(_vm.UserSettings);
        }

        /// <summary>
        /// Unhooks both handlers so the view models stop re-rendering this page once it is gone.
        /// </summary>
        public void Dispose()
        {
            _vm.PropertyChanged -= UpdateView;
            _weeklyTaskVm.PropertyChanged -= UpdateView;
        }
        
        private void UpdateView(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StateHasChanged();
        }
        
        private async Task SubmitValidForm()
        {
            // Validates again before saving; if validation fails, nothing is saved and the saved
            // flag stays as it was.
            if (_editContext.Validate())
            {
                await _vm.SaveSettings();
                _showSettingsSaved = true;
                StateHasChanged();
            }
        }
    }
}
