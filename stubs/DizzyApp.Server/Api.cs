// Stand-in for the missing backend's API: the paths that the client's data services call.
using System;
using System.Collections.Generic;
using System.Linq;
using DizzyApp.Core.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;

namespace DizzyApp.Server
{
    public static class Api
    {
        public static void MapApi(this IEndpointRouteBuilder app, Store store)
        {
            IResult Locked(Func<IResult> action)
            {
                lock (store) return action();
            }

            IResult ForParticipant(string userId, Func<ParticipantRecord, object> read) =>
                Locked(() => store.Find(userId) is { } record ? Results.Json(read(record)) : Results.NotFound());

            app.MapGet("/User/GetAllAdmins", () => Locked(() => Results.Json(store.Admins.ToList())));
            app.MapPost("/User/CreateNewAdmin", ([FromBody] string email) => Locked(() =>
            {
                if (store.Admins.Any(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)))
                    return Results.Conflict();
                store.Admins.Add(new AdminUser { Email = email });
                return Results.Ok();
            }));
            app.MapPost("/User/DeleteAdmin", (AdminUser admin) =>
                Locked(() => Results.Ok(store.Admins.RemoveAll(a => a.Email == admin.Email))));
            app.MapGet("/User/GetAllParticipants",
                () => Locked(() => Results.Json(store.Participants.Select(p => p.Participant).ToList())));
            app.MapPost("/User/CreateNewParticipant", (StudyParticipant participant) => Locked(() =>
            {
                if (store.Participants.Any(p => string.Equals(p.Participant.Username, participant.Username,
                        StringComparison.OrdinalIgnoreCase)))
                    return Results.Conflict();
                return Results.Json(store.AddParticipant(participant.Username).Participant);
            }));
            app.MapPost("/User/DeleteParticipant", ([FromBody] string username) =>
                Locked(() => Results.Ok(store.Participants.RemoveAll(p => p.Participant.Username == username))));

            app.MapGet("/StudyParticipant/GetParticipantByUserId", (string userId) =>
                ForParticipant(userId, record => record.Participant));
            app.MapGet("/StudyParticipant/GetTrainingWeeksByUserId", (string userId) =>
                ForParticipant(userId, record => record.Weeks));
            app.MapGet("/StudyParticipant/GetCurrentTrainingWeek", (string userId) =>
                ForParticipant(userId, Store.CurrentWeek));
            app.MapGet("/StudyParticipant/GetTrainingProgramForCurrentWeek", (string userId) =>
                ForParticipant(userId, record => record.Programs
                    .Where(p => p.WeekNumber == Store.CurrentWeek(record)?.WeekNumber).ToList()));
            app.MapPost("/StudyParticipant/SetWeeklyTaskComplete", (StudyParticipantWeeklyTask task) => Locked(() =>
            {
                var stored = store.Participants.SelectMany(p => p.Weeks).SelectMany(w => w.StudyParticipantTrainingSteps)
                    .FirstOrDefault(t => t.Id == task.Id);
                if (stored == null) return Results.NotFound();
                stored.Completed = true;
                return Results.Ok();
            }));

            app.MapGet("/UserSettings/GetUserSettings", (string userId) => ForParticipant(userId, record => record.Settings));
            app.MapPost("/UserSettings/SaveSettings", (UserSettings settings) => Locked(() =>
            {
                if (store.Find(settings.UserId) is not { } record) return Results.NotFound();
                record.Settings = settings;
                return Results.Ok();
            }));
            app.MapPost("/UserSettings/JumpToWeekForUser", (string userId, int weekNumber) => Locked(() =>
            {
                if (store.Find(userId) is not { } record || weekNumber is < 1 or > 6) return Results.BadRequest();
                Store.SetStartDate(record, DateTime.Today.AddDays(-7 * (weekNumber - 1)));
                return Results.Ok();
            }));

            app.MapGet("/DizzinessTest/GetLatestTrainingProgramByUserId", (string userId) =>
                ForParticipant(userId, record => record.Programs
                    .Where(p => p.WeekNumber == record.Tests.LastOrDefault()?.WeekNumber).ToList()));
            app.MapPost("/DizzinessTest/SaveDizzinessTest", (List<DizzinessTest> tests) => Locked(() =>
            {
                store.SaveDizzinessTests(tests);
                return Results.Ok();
            }));

            app.MapPost("/Error/PersistClientError", (ErrorWrapper error) => Locked(() =>
            {
                store.Errors.Add(error);
                return Results.Ok();
            }));
        }
    }
}
