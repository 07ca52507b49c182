using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using At.Application.Elf2Serwis.Manager.Models;
using Xunit;

namespace Shell.Tests
{
    // The account and log jobs through UserManager against the stand-in of the sign-in services.
    public class AccountsTests : IClassFixture<AccountsStandIn>
    {
        private readonly AccountsStandIn _standIn;
        private readonly AccountsJobs _jobs;

        /// <summary>
        /// xUnit builds a new instance for each test but passes the same fixture, so Forget here
        /// clears the signed-in user and credits.txt left by the previous test.
        /// </summary>
        public AccountsTests(AccountsStandIn standIn)
        {
            _standIn = standIn;
            _jobs = standIn.Jobs;
            _jobs.Forget();
        }

        /// <summary>
        /// Matches the "error:" outcome that AccountsJobs gives for ErrorOccured, with the message
        /// text of the key.
        /// </summary>
        private string Error(string key) => "error:" + _jobs.Text(key);

        [Fact]
        public void Log_in_saves_the_credentials_and_a_wrong_password_is_refused()
        {
            // Forget has deleted credits.txt, so a refused login leaves nothing saved.
            Assert.Equal(Error("Err_InvalidUserNameOrPassword"), _jobs.LogIn("login", "bad"));
            Assert.False(_jobs.CredentialsSaved);

            // Only a login that asks for auto-login writes the credentials file.
            Assert.StartsWith("user:", _jobs.LogIn("login", "pw", autoLogin: true));
            Assert.True(_jobs.CredentialsSaved);
            // Saved credentials do not let a wrong password through.
            Assert.Equal(Error("Err_InvalidUserNameOrPassword"), _jobs.LogIn("login", "bad"));
        }

        [Fact]
        public void Auto_login_restores_the_session_only_when_it_was_asked_for()
        {
            var user = _jobs.LogIn("auto", "pw", autoLogin: true);
            // The session id shows whether AutoLogin restores this session or opens a new one.
            var session = _jobs.Session;
            Assert.Equal(user, _jobs.AutoLogin());
            Assert.Equal(session, _jobs.Session);

            // Logging in again on this computer takes the saved session, now without auto-login.
            Assert.Equal(user, _jobs.LogIn("auto", "pw", autoLogin: false));
            // A second login without auto-login keeps the same session but the saved file no
            // longer allows AutoLogin.
            Assert.Equal(session, _jobs.Session);
            Assert.Equal("nouser", _jobs.AutoLogin());
        }

        [Fact]
        public void Log_out_ends_the_session_on_the_server()
        {
            Assert.StartsWith("user:", _jobs.LogIn("logout", "pw"));
            // "nouser" comes from CurrentUserChanged with no user once the server has ended the
            // session.
            Assert.Equal("nouser", _jobs.LogOut());
            Assert.False(_jobs.CredentialsSaved);

            // A user (not a supervisor) with a session still open elsewhere would be refused.
            Assert.StartsWith("user:", _jobs.LogIn("logout", "pw"));
            _jobs.LogOut();

            // A log-out that cannot reach the server still forgets the saved credentials.
            Assert.StartsWith("user:", _jobs.LogIn("logout", "pw", autoLogin: true));
            // ServiceDown points the clients at localhost:1, where nothing listens.
            _jobs.ServiceDown(true);
            try
            {
                Assert.Equal("error:" + _jobs.Text("Serwer_Info2"), _jobs.LogOut());
            }
            finally
            {
                _jobs.ServiceDown(false);
            }
            // The failed log-out has still removed credits.txt, so AutoLogin finds no user.
            Assert.Equal("nouser", _jobs.AutoLogin());
        }

        [Fact]
        public void An_open_session_elsewhere_is_closed_for_a_supervisor_and_refused_for_a_user()
        {
            Assert.StartsWith("user:", _jobs.LogIn("twice", "pw"));
            var first = _jobs.Session;
            // Forget drops only the local user and file, so the next login meets the session still
            // open on the server.
            _jobs.Forget();
            Assert.StartsWith("user:", _jobs.LogIn("twice", "pw"));
            Assert.NotEqual(first, _jobs.Session);

            Assert.StartsWith("user:", _jobs.LogIn("worker", "pw"));
            _jobs.Forget();
            // The refusal comes as an alert: Dialogs.ShowAlert raises AccountsShell.Alert, which
            // Outcome reports as "alert:" plus the message.
            Assert.Equal("alert:" + _jobs.Text("Log_Info3"), _jobs.LogIn("worker", "pw"));
        }

        [Fact]
        public void A_service_that_is_down_gives_the_connection_error()
        {
            _jobs.ServiceDown(true);
            try
            {
                Assert.Equal(Error("Serwer_Info2"), _jobs.LogIn("login", "pw"));
            }
            finally
            {
                _jobs.ServiceDown(false);
            }
        }

        [Fact]
        public void Password_remind_sends_a_new_password()
        {
            Assert.Equal(Error("Err_UserNotFound"), _jobs.RemindPassword("remind", "other@example.com"));
            Assert.Equal("done", _jobs.RemindPassword("remind", "remind@example.com"));
            Assert.StartsWith("user:", _jobs.LogIn("remind", _standIn.MailedPassword("remind")));
        }

        [Fact]
        public void Change_password_needs_the_old_one()
        {
            Assert.StartsWith("user:", _jobs.LogIn("change", "pw"));
            Assert.Equal(Error("Err_InvalidOldPassword"), _jobs.ChangePassword("bad", "new"));
            // "done" is returned only once the window has also closed; otherwise ChangePassword
            // reports "open".
            Assert.Equal("done", _jobs.ChangePassword("pw", "new"));
            // The window dropped the user without a logout; without the saved credentials the sign-in reaches the server.
            _jobs.Forget();
            Assert.Equal(Error("Err_InvalidUserNameOrPassword"), _jobs.LogIn("change", "pw"));
            Assert.StartsWith("user:", _jobs.LogIn("change", "new"));
        }

        [Fact]
        public void The_licence_check_for_a_first_supervisor_refuses()
        {
            Assert.Equal(Error("Err_InvalidLicenseKey"), _jobs.CheckLicence(Guid.NewGuid()));
        }

        [Fact]
        public void Adding_a_supervisor_is_refused_without_a_valid_licence()
        {
            Assert.Equal(Error("Err_InvalidLicenseKey"), _jobs.AddSupervisor("anna"));
        }

        [Fact]
        public void Users_are_added_edited_and_listed_with_their_permission_profiles()
        {
            Assert.StartsWith("user:", _jobs.LogIn("boss", "pw"));
            // The profile id picks the row's profile; by the listings below, 2 is Full and 1 is
            // Basic.
            Assert.Equal("changed", _jobs.AddUser("jan", 2));
            var id = _jobs.UserId("jan");
            // UsersList gives "users:" plus the names, then ";" and the user id with its profile
            // name.
            Assert.Equal($"users:jan;{id}=Full", _jobs.UsersList());
            Assert.Equal(Error("Err_UserNameExists"), _jobs.AddUser("jan", 1));

            // The edit renames the user and moves it to the other profile under the same id.
            Assert.Equal("changed", _jobs.EditUser("jan", "janek", 1));
            Assert.Equal($"users:janek;{id}=Basic", _jobs.UsersList());
        }

        [Fact]
        public void Users_get_a_new_password_are_blocked_and_lose_their_sessions()
        {
            Assert.StartsWith("user:", _jobs.LogIn("chief", "pw"));
            _jobs.AddUser("ola", 1);
            // Adding a user mails it a first password, which the reset must replace.
            var first = _standIn.MailedPassword("ola");
            Assert.Equal("done", _jobs.ResetPassword("ola"));
            Assert.NotEqual(first, _standIn.MailedPassword("ola"));
            Assert.Equal("done", _jobs.KillSessions("ola"));

            Assert.Equal("changed", _jobs.ToggleActive("ola", isActive: true));
            // A user that is not active is listed with "(blocked)", and the list of active users
            // is then empty.
            Assert.StartsWith("users:ola(blocked);", _jobs.UsersList());
            Assert.StartsWith("users:;", _jobs.UsersList(onlyActive: true));
            _jobs.Forget();
            // The last mailed password is correct, so the refusal is for the inactive account.
            Assert.Equal(Error("Err_UserNotActive"), _jobs.LogIn("ola", _standIn.MailedPassword("ola")));
        }

        [Fact]
        public void The_logs_are_zipped_and_sent_to_the_log_service()
        {
            // ClientLogs is LogDir/client, the folder the plug-in names for sending.
            Directory.CreateDirectory(_jobs.ClientLogs);
            File.WriteAllText(Path.Combine(_jobs.ClientLogs, "2026.12.18_AccountsLogs.txt"), "log line");
            // Log service requests already counted, so only the one that follows this login is
            // awaited.
            var settings = _standIn.Requests("/Services/AT.LogService.asmx");
            Assert.StartsWith("user:", _jobs.LogIn("sender", "pw"));
            // After the login the plug-in's logs are handed on for sending: first the server's settings.
            for (int i = 0; i < 100 && _standIn.Requests("/Services/AT.LogService.asmx") == settings; i++)
                Thread.Sleep(100);
            Assert.Equal(settings + 1, _standIn.Requests("/Services/AT.LogService.asmx"));
            Assert.True(_jobs.SendLogs);

            // Invoked directly, as the steps around it stop at access rules under Mono.
            _jobs.ZipAndSend();

            // The first send is a single zip file directly in LogDir, holding the one log file.
            var zip = Directory.GetFiles(_standIn.LogDir, "*.zip").Single();
            using (var read = Ionic.Zip.ZipFile.Read(zip))
                Assert.Equal(new[] { "2026.12.18_AccountsLogs.txt" }, read.EntryFileNames.ToArray());

            // Logs larger than one zip part go as a package of parts.
            var noise = new byte[6000000];
            // The seed keeps the bytes the same on every run; 6,000,000 random bytes become
            // 8,000,000 Base64 characters, which hardly compress.
            new Random(1).NextBytes(noise);
            File.WriteAllText(Path.Combine(_jobs.ClientLogs, "2026.12.19_AccountsLogs.txt"), Convert.ToBase64String(noise));
            _jobs.ZipAndSend();
            // The package goes into a folder of its own, the only one in LogDir besides client.
            var package = Directory.GetDirectories(_standIn.LogDir).Single(d => Path.GetFileName(d) != "client");
            Assert.Equal(new[] { "AccountsLogs_zippedLogs.z01", "AccountsLogs_zippedLogs.zip" },
                Directory.GetFiles(package).Select(Path.GetFileName).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void The_plugin_grants_a_signed_in_user_what_the_servers_profile_file_says()
        {
            Elf2PermissionProfile file;
            using (var read = File.OpenRead(_standIn.ProfileFile))
                file = (Elf2PermissionProfile)new XmlSerializer(typeof(Elf2PermissionProfile)).Deserialize(read);
            Assert.StartsWith("user:", _jobs.LogIn("granted", "pw"));
            // Grants lists both sides in Permission order with the same read-only suffix, so equal
            // strings mean the same permissions and flag.
            Assert.Equal(AccountsJobs.Grants(file.Permissions.Contains, file.IsReadOnly), _jobs.PluginGrants);
        }
    }
}
