/*
 * These tests render client pages against the in-process backend and check what each kind of user
 * sees. Signed out, the start page offers a login link. A new participant sees a greeting, and an
 * admin sees the participant list. The other tests cover the claims list, the plain text pages,
 * access to the dizziness school by week, the exercise information pages, the back button and the
 * menu's login and logout. Pages that load data are checked with WaitForAssertion, because their
 * content arrives after the first render.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using DizzyApp.Client.Pages;
using DizzyApp.Client.Pages.Participant;
using DizzyApp.Client.Shared;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Extensions;
using DizzyApp.Translations.Resources;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Index = DizzyApp.Client.Pages.Index;
using Exercises = DizzyApp.Client.Pages.Participant.ExcerciseInformation;
using School = DizzyApp.Client.Pages.Participant.DizzinessSchool;

namespace DizzyApp.Tests
{
    public class PageTests : AppTest
    {
        [Fact]
        public void StartPageSignedOutShowsWelcomeAndLogin()
        {
            // Nothing is signed in here, so bunit's test authorization leaves the user
            // unauthenticated.
            var cut = Render<Index>();

            Assert.Contains(Translation.StartpageHeader, cut.Find("h1").TextContent);
            Assert.Equal(Translation.LogIn, cut.Find("a[href='/authentication/login']").TextContent);
        }

        [Fact]
        public async Task StartPageShowsAParticipantTheirStart()
        {
            var record = await SignInAsNewParticipant();

            var cut = Render<Index>();

            // The participant's username comes back from the server, so the greeting is awaited
            // until it is filled in.
            cut.WaitForAssertion(() => Assert.Equal(string.Format(Translation.Hello, record.Participant.Username),
                cut.Find("h1").TextContent), Wait);
        }

        [Fact]
        public void StartPageShowsAnAdminTheParticipants()
        {
            Auth.SetAuthorized("admin@dizzyapp.se");
            Auth.SetRoles("Admin");

            var cut = Render<Index>();

            cut.WaitForAssertion(() => Assert.Equal(Translation.StudyParticipants, cut.Find("h1").TextContent), Wait);
            // An admin is signed in, so the start page must not offer the login link at all.
            Assert.Empty(cut.FindAll("a[href='/authentication/login']"));
        }

        [Fact]
        public async Task ClaimsListsTheSignedInUsersClaims()
        {
            var record = await SignInAsNewParticipant();

            var cut = Render<Claims>();

            // SignInAsNewParticipant added a "sub" claim holding the user id, and the page lists
            // each claim as "type: value".
            Assert.Contains(cut.FindAll("li"), li => li.TextContent == "sub: " + record.Participant.UserId);
        }

        [Theory]
        [InlineData(typeof(PageNotFound), nameof(Translation.Error_PageNotFound))]
        [InlineData(typeof(Client.Pages.Participant.FAQ.Index), nameof(Translation.ExerciseInformationContent))]
        [InlineData(typeof(Client.Pages.Participant.Consent.Index), nameof(Translation.ConsentText))]
        [InlineData(typeof(AboutTheResearch), nameof(Translation.BalanceControlStudyText))]
        [InlineData(typeof(Contact), nameof(Translation.ContactText))]
        public void TextPageShowsItsText(Type page, string textName)
        {
            // The page type is known only at run time from InlineData, so the component is opened
            // through a render tree builder rather than Render<T>.
            var cut = Render(builder =>
            {
                builder.OpenComponent(0, page);
                builder.CloseComponent();
            });

            // Attribute arguments must be constants, so InlineData carries the resource's name,
            // and its text is looked up here.
            Assert.Contains(Translation.ResourceManager.GetString(textName), cut.Markup);
        }

        [Fact]
        public async Task DizzinessSchoolLinksOpenWeeksAndListsUpcomingOnes()
        {
            await SignInAsNewParticipant();

            var cut = Render<School.Index>();

            // A new participant's week 1 starts today and week 2 does not. Week 1 therefore gives
            // two lesson links, and week 2 gives none.
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("a[href^='/participant/dizzinessschool/1/']").Count), Wait);
            Assert.Empty(cut.FindAll("a[href^='/participant/dizzinessschool/2/']"));
            // Week 2 shows up only as an upcoming heading, which is its first lesson's header.
            Assert.Equal(WeekEnumTexts.GetDizzinessSchoolTexts(TrainingWeeks.Week2)[0].Header, cut.Find("h6").TextContent);
        }

        [Fact]
        public async Task DizzinessSchoolLessonOpensOnlyUpToTheCurrentWeek()
        {
            await SignInAsNewParticipant();

            // Section "1" must show the header of element 1 in week 1's texts, which is the second
            // lesson.
            var lesson = Render<School.Detail>(p => p.Add(d => d.WeekNumber, 1).Add(d => d.Section, "1"));
            var later = Render<School.Detail>(p => p.Add(d => d.WeekNumber, 3));

            lesson.WaitForAssertion(() => Assert.Equal(WeekEnumTexts.GetDizzinessSchoolTexts(TrainingWeeks.Week1)[1].Header,
                lesson.Find("h1").TextContent), Wait);
            // Week 3 is asked for while the participant is in week 1, so the refusal text is
            // filled with 1 and 3 and no lesson heading appears.
            later.WaitForAssertion(() => Assert.Contains(string.Format(Translation.DizzinessSchoolNotAllowed, 1, 3),
                later.Markup), Wait);
            Assert.Empty(later.FindAll("h1"));
        }

        [Fact]
        public void ExerciseInformationListsTheExercisesAndShowsOne()
        {
            var list = Render<Exercises.Index>();
            var detail = Render<Exercises.Detail>(p => p.Add(d => d.Id, 2));

            // The list must hold one link per exercise type, in enum order, each with its
            // translated name.
            Assert.Equal(Enum.GetValues<DizzinessTestExercisesType>().Select(e => e.GetTranslatedName()),
                list.FindAll("a[href^='/participant/exerciseinformation/']").Select(a => a.TextContent));
            Assert.Equal(DizzinessTestExercisesType.BendingForward.GetTranslatedName(), detail.Find("h2").TextContent);
            // Id 2 must open BendingForward, and the video path is built from that name.
            Assert.Equal("_content/DizzyApp.Components/Videos/BendingForward.mp4", detail.Find("video").GetAttribute("src"));
        }

        [Fact]
        public void BackButtonReturnsFromAnExerciseToTheList()
        {
            // The list is visited before the detail URI, so the navigation manager holds a
            // previous page for the back button.
            Navigation.NavigateTo("/participant/exerciseinformation");
            Render<Exercises.Index>();
            Navigation.NavigateTo("/participant/exerciseinformation/1");

            var cut = Render<Exercises.Detail>(p => p.Add(d => d.Id, 1));
            cut.Find("button").Click();

            Assert.Equal("http://localhost/participant/exerciseinformation", Navigation.Uri);
        }

        [Fact]
        public void MenuLogsInAndOut()
        {
            // The OIDC services are registered so the menu can sign out. Loose JS interop makes
            // JavaScript calls that are not set up return defaults instead of failing.
            Services.AddOidcAuthentication(options => options.ProviderOptions.Authority = "http://localhost/");
            // The real authentication service, beside bunit's test authentication state.
            Services.AddScoped<IRemoteAuthenticationService<RemoteAuthenticationState>>(services => ActivatorUtilities
                .CreateInstance<RemoteAuthenticationService<RemoteAuthenticationState, RemoteUserAccount, OidcProviderOptions>>(services));
            JSInterop.Mode = JSRuntimeMode.Loose;
            Assert.Equal(Translation.LogIn, Render<MatRightMenuSmall>().Find("li").TextContent);

            Auth.SetAuthorized("anna");
            var menu = Render<MatRightMenuSmall>();
            // Once "anna" is authorized, the menu's only item is Log out instead of Log in.
            Assert.Equal(Translation.LogOut, menu.Find("li").TextContent);
            menu.Find("li").Click();
            // Clicking Log out must navigate to the authentication logout route.
            Assert.Equal("http://localhost/authentication/logout", Navigation.Uri);

            var loggedOut = Render<Authentication>(p => p.Add(a => a.Action, "logged-out"));
            // The logged-out action must render only the LogOutSucceeded text.
            loggedOut.WaitForAssertion(() => Assert.Equal(Translation.LogOutSucceeded, loggedOut.Markup), Wait);
        }
    }
}
