/*
 * Drives the backend login flow in a fresh engine for each test. Each test seeds or reuses account
 * data, adds a PlayfabManager and waits frames until its loading ends. It then checks the
 * signed-in id and the login type saved in GlobalData. Where a test tries Facebook, the Facebook
 * login is refused, so the tests follow the fallback paths: the login chooser window, linking the
 * device to an account found by custom id, and the link window's error. Start can be called again
 * on the same data to model a second launch.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Mobile.Facebook;
using Assets.Scripts.Mobile.PlayfabUtils;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.PlayfabWindows;
using GameTests.View;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Cards.CardScene;

namespace GameTests.Login
{
    public class LoginTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test method, so this runs before each test and
        /// every test begins from ViewHost.FreshEngine.
        /// </summary>
        public LoginTests()
        {
            ViewHost.FreshEngine();
        }

        // A new start of the game on the same device and data.
        internal static PlayfabManager Start()
        {
            Host.Reset();
            PlayfabManager manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            // Waiting until IsLoading turns false lets callers read PlayfabId after the login
            // attempt has settled, not while a request is still under way.
            ViewHost.FramesUntil(() => !manager.IsLoading);
            return manager;
        }

        [Fact]
        public void FirstStartCreatesTheAccountWithTheDeviceLoginAndTheNextStartFindsIt()
        {
            PlayfabManager manager = Start();
            string playfabId = manager.PlayfabId;

            Assert.NotNull(playfabId);
            // Nothing was seeded, so the device login is the type the manager saves after creating
            // the account on the first start.
            Assert.Equal("AndroidIdLogin", GlobalData.ApplicationData.PFLoginType);

            // The second start runs on the same data, and the matching id shows that the device
            // login found the first account instead of creating another.
            manager = Start();
            Assert.Equal(playfabId, manager.PlayfabId);
        }

        /// <summary>
        /// The child is named after the enum value, which is how the test later reaches it with
        /// transform.Find("FacebookLogin") or Find("AndroidIdLogin"), and its Button is the one
        /// whose onClick the test invokes.
        /// </summary>
        private static void AddLoginTypeButton(GameObject window, PlayfabLoginType loginType)
        {
            GameObject go = new GameObject(loginType.ToString());
            go.transform.SetParent(window.transform, false);
            go.AddComponent<Button>();
            go.AddComponent<PlayfabLoginTypeButton>().LoginType = loginType;
        }

        [Fact]
        public void RefusedFacebookLoginOpensTheChooserWhichShowsTheRefusalAndLogsInWithTheDeviceChosen()
        {
            // The own-account entry is wrapped in braces to make the JSON object SeedAccounts
            // takes, and the device login reaches this account, whose id is asserted as OWN at the
            // end.
            ViewHost.SeedAccounts("{" + ViewHost.OwnAccount + "}");
            // A saved Facebook login type makes the first start try Facebook, and its refusal is
            // what brings up the chooser.
            GlobalData.ApplicationData.PFLoginType = "FacebookLogin";
            // The chooser gets a notification text wired as its Localize and one button for each
            // login type, so the test can press either.
            var chooseLogin = ViewHost.Window(WindowID.PlayfabChooseLoginWindow, go =>
            {
                GameObject text = new GameObject("Notification");
                text.transform.SetParent(go.transform, false);
                text.AddComponent<Text>();
                go.AddComponent<PlayfabChooseLoginWindowController>().Notification = text.AddComponent<Localize>();
                AddLoginTypeButton(go, PlayfabLoginType.FacebookLogin);
                AddLoginTypeButton(go, PlayfabLoginType.AndroidIdLogin);
            });
            PlayfabManager manager = null;
            Host.LoadScene("Managers", () =>
            {
                // FacebookManager is added before PlayfabManager inside the scene load, so it
                // already exists when the manager tries the saved Facebook login.
                ViewHost.BuildManagers(chooseLogin);
                new GameObject("FacebookManager").AddComponent<FacebookManager>();
                manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            });
            // The wait is on a top window rather than on IsLoading, because the refused login ends
            // with the chooser on top.
            ViewHost.FramesUntil(() => Game.WindowMgr.GetTopWindow(null) != null);

            PlayfabChooseLoginWindowController chooser = Object.FindObjectOfType<PlayfabChooseLoginWindowController>();
            Text notification = chooser.Notification.GetComponent<Text>();
            Assert.Equal(WindowID.PlayfabChooseLoginWindow, Game.WindowMgr.GetTopWindow(null).WindowId);
            Assert.Equal(PlayfabLogin.LoginFailedTerm, chooser.Notification.Term);
            // Loading has ended even though no one is signed in.
            Assert.False(manager.IsLoading);

            // Choosing Facebook again is refused a second time: the chooser stays open, no id is
            // set, and both the saved type and the Facebook state stay as they were.
            chooser.transform.Find("FacebookLogin").GetComponent<Button>().onClick.Invoke();
            ViewHost.FramesUntil(() => notification.text == "Facebook login failed");

            Assert.Equal("Facebook login failed", notification.text);
            Assert.Null(manager.PlayfabId);
            Assert.Equal("FacebookLogin", GlobalData.ApplicationData.PFLoginType);
            Assert.Equal(FacebookState.Initialized, FacebookManager.GetState());

            // Choosing the device signs in to the seeded account, closes the chooser and saves the
            // device login type.
            chooser.transform.Find("AndroidIdLogin").GetComponent<Button>().onClick.Invoke();
            ViewHost.FramesUntil(() => manager.PlayfabId != null);

            Assert.Equal("OWN", manager.PlayfabId);
            Assert.Null(Game.WindowMgr.GetTopWindow(null));
            Assert.Equal("AndroidIdLogin", GlobalData.ApplicationData.PFLoginType);
        }

        [Fact]
        public void DeviceLinkedToTheCustomIdAccountSignsInToItOnANewInstall()
        {
            // Renaming the account's AndroidDeviceId entry to CustomId seeds an account known by a
            // custom id rather than by this device.
            ViewHost.SeedAccounts("{" + ViewHost.OwnAccount.Replace("AndroidDeviceId", "CustomId") + "}");
            // A saved UnityLogin type makes the first start sign in by custom id, which reaches
            // the seeded account.
            GlobalData.ApplicationData.PFLoginType = "UnityLogin";
            PlayfabManager manager = Start();
            Assert.Equal("OWN", manager.PlayfabId);

            // The result is nullable, so the wait can tell that the callback has not run yet from
            // any result it reports.
            PlayfabLinkResult? linked = null;
            manager.PlayfabLogin.AndroidPlayfabLogin.LinkToPlayfabAccount(false, result => linked = result);
            ViewHost.FramesUntil(() => linked != null);
            Assert.Equal(PlayfabLinkResult.SuccessfullyLinked, linked);

            // Clearing the saved type models a new install: the next start has no login type and
            // must reach the same account through the device that was just linked.
            GlobalData.ApplicationData.PFLoginType = string.Empty;
            manager = Start();
            Assert.Equal("OWN", manager.PlayfabId);
            Assert.Equal("AndroidIdLogin", GlobalData.ApplicationData.PFLoginType);
        }

        [Fact]
        public void FacebookLoginButtonTriesTheRefusedLoginAndTheLinkWindowShowsTheLinkError()
        {
            PlayfabManager manager = Start();
            new GameObject("FacebookManager").AddComponent<FacebookManager>();
            GameObject buttons = new GameObject("FacebookButtons");
            Button login = Child<Button>(buttons, "Login");
            login.gameObject.AddComponent<FacebookLoginButton>();
            Button invite = Child<Button>(buttons, "Invite");
            invite.gameObject.AddComponent<FacebookInviteButton>();
            // Before any login the Login button is usable and Invite is not.
            Assert.True(login.interactable);
            Assert.False(invite.interactable);

            // The click disables the button while the attempt runs, and one frame later the
            // refusal re-enables it and leaves no access token.
            login.onClick.Invoke();
            Assert.False(login.interactable);
            Host.Frame();
            Assert.True(login.interactable);
            Assert.Null(FacebookManager.Instance.AccessTokenString);

            // The window is wired while inactive, so its fields are set before Unity runs Awake
            // and OnEnable on activation.
            GameObject go = new GameObject("LinkFacebookWindow");
            go.SetActive(false);
            PlayfabLinkFacebookWindowController window = go.AddComponent<PlayfabLinkFacebookWindowController>();
            window.LinkStatus = Child<Localize>(go, "Status");
            window.LinkButton = Child<Button>(go, "Link");
            window.UnlinkButton = Child<Button>(go, "Unlink");
            window.FacebookNotLinked = new I2TermSelector { Term = "NotLinked" };
            window.PlayfabLinkError = new I2TermSelector { Term = "LinkError" };
            go.SetActive(true);
            // With the Facebook login refused, the link attempt ends with the LinkError term, the
            // Link button stays visible and the account remains unlinked.
            window.LinkButton.onClick.Invoke();
            ViewHost.FramesUntil(() => !string.IsNullOrEmpty(window.LinkStatus.Term));

            Assert.Equal("LinkError", window.LinkStatus.Term);
            Assert.True(window.LinkButton.gameObject.activeSelf);
            Assert.False(manager.PlayfabLogin.IsFacebookAccountLinked());
        }
    }
}
