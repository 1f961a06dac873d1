using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading.Tasks;
using Bunit;
using Bunit.TestDoubles;
using DizzyApp.Core.Models;
using DizzyApp.Server;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace DizzyApp.Tests
{
    /// <summary>
    /// Joins the client's classes as its Program does, against the backend stand-in in-process, with
    /// a signed-in user of bunit's test authorization.
    /// </summary>
    public abstract class AppTest : BunitContext
    {
        protected static readonly WebApplicationFactory<Program> Server = new();
        protected readonly HttpClient Http = Server.CreateClient();
        protected readonly Store Store = Server.Services.GetRequiredService<Store>();
        protected readonly BunitAuthorizationContext Auth;

        // Started once here, so test classes that run side by side share one host and its store.
        static AppTest() => Server.StartServer();

        protected AppTest()
        {
            Services.AddSingleton(Http);
            Services.AddLogging();
            Client.Program.AddServices(Services);
            Auth = AddAuthorization();
        }

        protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

        protected T Get<T>() => Services.GetRequiredService<T>();

        /// <summary>
        /// Signs in as a new participant, in week 1 of the study.
        /// </summary>
        protected async Task<ParticipantRecord> SignInAsNewParticipant()
        {
            var response = await Http.PostAsJsonAsync("User/CreateNewParticipant",
                new StudyParticipant { Username = "p" + Guid.NewGuid().ToString("N") });
            var participant = await response.Content.ReadFromJsonAsync<StudyParticipant>();
            Auth.SetAuthorized(participant.Username);
            Auth.SetRoles("StudyParticipant");
            Auth.SetClaims(new Claim("sub", participant.UserId));
            lock (Store) return Store.Find(participant.UserId);
        }

        protected static void CompleteTasks(ParticipantRecord record, Func<StudyParticipantWeeklyTask, bool> which)
        {
            foreach (var task in record.Weeks[0].StudyParticipantTrainingSteps.Where(which))
                task.Completed = true;
        }

        protected static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    }
}
