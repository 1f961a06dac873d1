/*
 * Starts the Blazor WebAssembly client. It mounts the root components and sets up an HTTP client
 * that attaches the user's access token to calls to the host. It then configures OpenID Connect
 * sign-in with the host as the provider and registers the program's own services through
 * AddServices. Each of those services is scoped, and in WebAssembly a scope lasts as long as the
 * app, so view models and the page history keep their state from page to page.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DizzyApp.Client.Services;
using DizzyApp.Client.ViewModels;
using DizzyApp.Core.Helpers;
using DizzyApp.Core.Helpers.Interfaces;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.Core.Validators;
using DizzyApp.ViewModels.Generators;
using DizzyApp.ViewModels.Generators.Interfaces;
using DizzyApp.ViewModels.Interfaces;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace DizzyApp.Client
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            // The App component renders into the element that the #app selector matches on the
            // host page.
            builder.RootComponents.Add<App>("#app");
            // HeadOutlet appends to the head element, so pages can set the title and meta tags.
            builder.RootComponents.Add<HeadOutlet>("head::after");

            // API calls go to the host and carry the signed-in user's access token.
            builder.Services.AddHttpClient("DizzyApp.ServerAPI",
                    client => client.BaseAddress = new Uri(builder.HostEnvironment.BaseAddress))
                .AddHttpMessageHandler<BaseAddressAuthorizationMessageHandler>();
            // Anything that injects a plain HttpClient gets the named client configured above;
            // BaseAddressAuthorizationMessageHandler adds tokens only to requests under the base
            // address.
            builder.Services.AddScoped(sp => sp.GetRequiredService<IHttpClientFactory>().CreateClient("DizzyApp.ServerAPI"));

            builder.Services.AddOidcAuthentication(options =>
            {
                // The host itself is the identity provider, so the discovery document is read from
                // the base address.
                options.ProviderOptions.Authority = builder.HostEnvironment.BaseAddress;
                // This id must match the client id that the provider expects in the authorize and
                // token requests.
                options.ProviderOptions.ClientId = "DizzyApp.Client";
                // Authorization code flow: the browser receives a code and the library exchanges
                // it for tokens.
                options.ProviderOptions.ResponseType = "code";
                // Roles are taken from the "role" claim, so role checks such as Authorize with
                // Roles use its values.
                options.UserOptions.RoleClaim = "role";
            });
            // AuthService depends on the AuthenticationStateProvider that AddOidcAuthentication
            // registers.
            AddServices(builder.Services);

            // RunAsync keeps the app running until the browser page closes.
            await builder.Build().RunAsync();
        }

        /// <summary>
        /// The program's own services, helpers, mapper, validator and view models.
        /// </summary>
        public static void AddServices(IServiceCollection services)
        {
            // Enables IStringLocalizer<Translation>, which pages such as the dizziness test page
            // inject.
            services.AddLocalization();
            // Registers the MatBlazor toaster service, which components use to show pop-up
            // messages.
            services.AddMatToaster();
            services.AddScoped<IAuthService, AuthService>();
            services.AddScoped<ITaskNavigationService, TaskNavigationService>();
            services.AddScoped<IAdminDataService, AdminDataService>();
            services.AddScoped<IDizzinessTestDataService, DizzinessTestDataService>();
            services.AddScoped<IErrorLogger, ErrorLogger>();
            services.AddScoped<IStudyParticipantDataService, StudyParticipantDataService>();
            services.AddScoped<IUserSettingsDataService, UserSettingsDataService>();
            // One shared history for the whole app, so every page adds to and reads the same list.
            services.AddScoped<IPageHistoryState, PageHistoryState>();
            services.AddScoped<IDizzinessTestContentMapper, DizzinessTestContentMapper>();
            // Registered under FluentValidation's IValidator<UserSettings>, so components ask for
            // the validator by model type.
            services.AddScoped<IValidator<UserSettings>, UserSettingsValidator>();
            // View models are resolved by their interfaces; each is a single scoped instance, so a
            // page that is opened again finds the data it left.
            services.AddScoped<IStudyParticipantViewModel, StudyParticipantViewModel>();
            services.AddScoped<IDizzinessSchoolViewModel, DizzinessSchoolViewModel>();
            services.AddScoped<IWeeklyTaskViewModel, WeeklyTaskViewModel>();
            services.AddScoped<ITrainingProgramViewModel, TrainingProgramViewModel>();
            services.AddScoped<IUserSettingsViewModel, UserSettingsViewModel>();
            services.AddScoped<IEvaluationViewModel, EvaluationViewModel>();
            services.AddScoped<IExerciseInformationViewModel, ExerciseInformationViewModel>();
            services.AddScoped<IDizzinessTestViewModel, DizzinessTestViewModel>();
            services.AddScoped<IManageAdminUsersViewModel, ManageAdminUsersViewModel>();
            services.AddScoped<IManageStudyParticipantsViewModel, ManageStudyParticipantsViewModel>();
        }
    }
}
