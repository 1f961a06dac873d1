/*
 * Reports unexpected client exceptions in a fixed order: it shows a toaster asking the user to
 * refresh, writes the error to the browser log through ILogger, then posts the error with the
 * current user id to Error/PersistClientError. Any exception raised along the way is caught and
 * only written to the local logger, so view models can call LogErrorToBackend from inside their
 * own catch blocks.
 */
#region

using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.Translations.Resources;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

#endregion

namespace DizzyApp.Client.Services
{
    public class ErrorLogger : IErrorLogger
    {
        private readonly IAuthService _authService;
        private readonly HttpClient _client;
        private readonly ILogger<ErrorLogger> _logger;
        private readonly NavigationManager _navMan;
        private readonly IMatToaster _toaster;

        public ErrorLogger(HttpClient client, NavigationManager navMan, IMatToaster toaster,
            IAuthService authService, ILogger<ErrorLogger> logger)
        {
            _client = client;
            _toaster = toaster;
            _authService = authService;
            _navMan = navMan;
            _logger = logger;
        }

        public async Task LogErrorToBackend(Exception clientException)
        {
            try
            {
                // Exception.ToString() adds the type name, message, inner exceptions and stack
                // trace to the text that is logged and persisted.
                var error =
                    $"Client Error: LogErrorToBackend - Type: {clientException.GetType()} Message: {clientException}";
                // The toaster and the browser log come before the network post, so the user and
                // the console see the error even when posting fails.
                ShowClientErrorToaster();
                LogToBrowser(error);
                await PostErrorToBackendForPersistentLog(error);
            }
            catch (Exception e)
            {
                _logger.LogError($"Error when posting client error to backend. {e}");
            }
        }

        private async Task PostErrorToBackendForPersistentLog(string errorMsg)
        {
            // GetUserId runs inside the caller's try block, so a failure to resolve the user also
            // ends up only in the local log.
            ErrorWrapper error = new ErrorWrapper
            {
                ExceptionMessage = errorMsg,
                UserId = await _authService.GetUserId()
            };
            await _client.PostAsJsonAsync("Error/PersistClientError", error);
        }

        private void LogToBrowser(string errorMsg)
        {
            _logger.LogError(errorMsg);
        }

        private void ShowClientErrorToaster()
        {
            _toaster.Add(Translation.Error_RefreshTryAgain, MatToastType.Primary, Translation.Error_Header,
                MatIconNames.Refresh,
                (config) =>
                {
                    // RequireInteraction stops the toast from closing on its own, and combining
                    // with + keeps any existing Onclick handler while adding the refresh.
                    config.RequireInteraction = true;
                    config.Onclick = config.Onclick + OnClickRefresh;
                });
        }

        private Task OnClickRefresh(MatToast arg)
        {
            // forceLoad true reloads the current URI from the server and discards in-memory app
            // state, instead of doing a client-side route change.
            _navMan.NavigateTo(_navMan.Uri, true);
            return Task.CompletedTask;
        }
    }
}
