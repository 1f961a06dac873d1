/*
 * These tests drive the admin pages that manage participants and admins, signed in as an admin.
 * Each test makes a unique name, adds it and waits for it in the user list, then adds it again and
 * expects the already-exists error. Finally it deletes the name with the button in that name's row
 * and waits until the name is gone. The shared helper works for any page whose first input and
 * raised button add a user.
 */
using System;
using Bunit;
using DizzyApp.Client.Pages.Admin;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace DizzyApp.Tests
{
    public class AdminTests : AppTest
    {
        /// <summary>
        /// The identity and role are set before any page renders, so each page sees an admin from
        /// its first render.
        /// </summary>
        public AdminTests()
        {
            Auth.SetAuthorized("admin@dizzyapp.se");
            Auth.SetRoles("Admin");
        }

        /// <summary>
        /// The GUID makes every run's name new, because the store outlives a test and is shared by
        /// every test class.
        /// </summary>
        [Fact]
        public void ManageParticipantsCreatesRefusesADuplicateAndDeletes() =>
            CreateRefuseDuplicateAndDelete<ManageParticipants>("p" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void ManageAdminsCreatesRefusesADuplicateAndDeletes() =>
            CreateRefuseDuplicateAndDelete<ManageAdmins>(Guid.NewGuid().ToString("N") + "@example.com");

        private void CreateRefuseDuplicateAndDelete<TPage>(string name) where TPage : IComponent
        {
            var cut = Render<TPage>();
            // The list loads from the backend, so the test waits for it before typing.
            cut.WaitForElement("ul.user-list", Wait);

            void Add()
            {
                cut.Find("input").Change(name);
                cut.Find("button.raised").Click();
            }

            Add();
            cut.WaitForAssertion(() => Assert.Contains(name, cut.Find("ul.user-list").TextContent), Wait);
            Add();
            // The second add uses the same name, so the page must show the AlreadyExists text with
            // that name filled in.
            cut.WaitForAssertion(() => Assert.Equal(string.Format(Translation.AlreadyExists, name), cut.Find("p.error").TextContent), Wait);
            // The selector picks only the list item that holds this name, so other users in the
            // shared store are left alone.
            cut.Find($"ul.user-list li:contains('{name}') button").Click();
            cut.WaitForAssertion(() => Assert.DoesNotContain(name, cut.Find("ul.user-list").TextContent), Wait);
        }
    }
}
