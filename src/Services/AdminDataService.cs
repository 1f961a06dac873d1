/*
 * Wraps the backend's User endpoints for administrators and study participants. Each method makes
 * one HTTP call through the injected HttpClient, and either reads a JSON list or posts a JSON
 * body. The two create methods turn a 409 Conflict reply into an AlreadyExistException, and no
 * other status code is checked on posts.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DizzyApp.Core.Exceptions;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;

namespace DizzyApp.Client.Services
{
    public class AdminDataService : IAdminDataService
    {
        private readonly HttpClient _httpClient;

        public AdminDataService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<AdminUser>> GetAllAdmins()
        {
            // GetFromJsonAsync throws HttpRequestException on a non-success status, so failed
            // reads reach the caller as exceptions.
            return await _httpClient.GetFromJsonAsync<List<AdminUser>>("User/GetAllAdmins");
        }

        public async Task CreateNewAdmin(string email)
        {
            var response = await _httpClient.PostAsJsonAsync("User/CreateNewAdmin", email);
            // Only 409 Conflict is mapped to an exception; any other non-success status returns
            // without error.
            if (response.StatusCode == HttpStatusCode.Conflict)
                throw new AlreadyExistException($"{email} does already exists");
        }

        public async Task DeleteAdminUser(AdminUser adminUser)
        {
            await _httpClient.PostAsJsonAsync("User/DeleteAdmin", adminUser);
        }

        public async Task CreateNewParticipant(StudyParticipant participant)
        {
            var response = await _httpClient.PostAsJsonAsync("User/CreateNewParticipant", participant);
            if (response.StatusCode == HttpStatusCode.Conflict)
                throw new AlreadyExistException($"{participant.Username} already exists");
        }

        public async Task<List<StudyParticipant>> GetAllParticipants()
        {
            return await _httpClient.GetFromJsonAsync<List<StudyParticipant>>("User/GetAllParticipants");
        }

        public async Task DeleteParticipant(StudyParticipant participant)
        {
            // DeleteAdminUser posts the whole object, but this method posts only
            // participant.Username as a JSON string body.
            await _httpClient.PostAsJsonAsync("User/DeleteParticipant", participant.Username);
        }
    }
}
