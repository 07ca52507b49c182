using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using At.Application.Controls.Authorization.ViewModels;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using At.Application.Core.UserService;
using At.Application.Core.Users;
using At.Application.Elf2Serwis.Enums;
using At.Application.Model;
using At.Application.Model.Logs;
using At.Application.Model.Themes;
using PluginPermissions = At.Application.Elf2Serwis.Manager.PermissionManager;

namespace Shell.Tests
{
    /// <summary>
    /// Starts the stand-in of the sign-in services (stubs/AuthServices, over HTTPS with the certificate that
    /// make-cert.sh makes trusted) and a domain that runs the shell's account code as the shell does: the
    /// shell's App.config (the three endpoints), an entry assembly with a company and product, a plug-in
    /// (Main) and a dialog manager.
    /// </summary>
    public sealed class AccountsStandIn : IDisposable
    {
        public static readonly Guid Application = new Guid("6f0e4a3c-1111-4222-8333-944455556666");

        private readonly Process _process;
        private readonly List<string> _output = new List<string>();
        private readonly AppDomain _domain;
        private readonly string _copy;

        public AccountsJobs Jobs { get; }

        public string LogDir { get; } = Path.Combine(Path.GetTempPath(), "accounts-logs-" + Guid.NewGuid().ToString("N"));

        /// <summary>The shipped permission profile document of the plug-in, the stand-in's first profile of the application.</summary>
        public string ProfileFile { get; }

        public AccountsStandIn()
        {
            var bin = Path.GetDirectoryName(new Uri(typeof(AccountsJobs).Assembly.CodeBase).LocalPath);
            var root = bin;
            while (!File.Exists(Path.Combine(root, "HeatMeter.slnx")))
                root = Path.GetDirectoryName(root);
            var stubs = Path.Combine(root, "stubs", "AuthServices");
            if (!File.Exists(Path.Combine(stubs, "certs", "server.crt")))
                Process.Start(new ProcessStartInfo("sh", Path.Combine(stubs, "make-cert.sh")) { UseShellExecute = false }).WaitForExit();

            var users = new[] { "login:pw:2", "auto:pw:2", "logout:pw:3", "twice:pw:2", "worker:pw:3", "remind:pw:3:remind@example.com",
                                "change:pw:3", "boss:pw:2", "chief:pw:2", "sender:pw:2", "granted:pw:2" };
            ProfileFile = Path.Combine(stubs, "service-profile.xml");
            _process = Process.Start(new ProcessStartInfo("python3",
                $"\"{Path.Combine(stubs, "authservices.py")}\" --port 0 --cert \"{Path.Combine(stubs, "certs", "server.crt")}\" " +
                $"--key \"{Path.Combine(stubs, "certs", "server.key")}\" --log-dir \"{LogDir}\" --app {Application}:Test:Basic=\"{ProfileFile}\",Full " +
                string.Join(" ", users.Select(u => "--user " + u)))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var listening = new ManualResetEventSlim();
            _process.OutputDataReceived += (s, e) => { lock (_output) _output.Add(e.Data); if (e.Data?.StartsWith("PORT ") == true) listening.Set(); };
            _process.ErrorDataReceived += (s, e) => { lock (_output) _output.Add(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            if (!listening.Wait(20000))
                throw new InvalidOperationException("The stand-in did not start");

            // The domain loads its own copies of the assemblies: Mono shares a loaded assembly's types between
            // domains, with the failures of types that name WPF types where the name does not resolve.
            _copy = Path.Combine(Path.GetTempPath(), "accounts-domain-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(_copy, file.Substring(bin.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            _domain = AppDomain.CreateDomain("Accounts", null, new AppDomainSetup
            {
                ApplicationBase = _copy,
                ConfigurationFile = Path.Combine(root, "At.Application", "App.config")
            });
            _domain.ExecuteAssembly(EntryAssembly());
            Jobs = (AccountsJobs)_domain.CreateInstanceAndUnwrap(typeof(AccountsJobs).Assembly.FullName, typeof(AccountsJobs).FullName);
            Jobs.Start(Port, Path.Combine(LogDir, "client"));
        }

        public int Port => int.Parse(_output.First(l => l?.StartsWith("PORT ") == true).Substring(5));

        /// <summary>The password the stand-in last "mailed" to the user (remind, reset, new employee).</summary>
        public string MailedPassword(string user)
        {
            lock (_output)
                return _output.LastOrDefault(l => l?.StartsWith("MAIL to " + user + " ") == true)?.Split(' ').Last();
        }

        /// <summary>How many requests the stand-in has answered at the path (it logs each one).</summary>
        public int Requests(string path)
        {
            lock (_output)
                return _output.Count(l => l?.Contains("POST " + path) == true);
        }

        /// <summary>An entry assembly that names its company and product, as At.Application.exe does.</summary>
        private static string EntryAssembly()
        {
            var dir = Path.Combine(Path.GetTempPath(), "accounts-host");
            Directory.CreateDirectory(dir);
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("AccountsHost"), AssemblyBuilderAccess.Save, dir);
            assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyCompanyAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "AT" }));
            assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyProductAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "Shell.Tests.Accounts" }));
            var type = assembly.DefineDynamicModule("AccountsHost", "AccountsHost.exe").DefineType("Host", TypeAttributes.Public);
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(string[]) });
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            assembly.SetEntryPoint(main);
            assembly.Save("AccountsHost.exe");
            return Path.Combine(dir, "AccountsHost.exe");
        }

        public void Dispose()
        {
            _process.Kill();
            _process.Dispose();
            try
            {
                AppDomain.Unload(_domain);
            }
            finally
            {
                Directory.Delete(_copy, true);
                if (Directory.Exists(LogDir))
                    Directory.Delete(LogDir, true);
            }
        }
    }

    /// <summary>Runs inside the accounts domain: each job through UserManager, waiting for its first outcome.</summary>
    public class AccountsJobs : MarshalByRefObject
    {
        public AccountsJobs()
        {
            // Main and DialogManagerBase name WPF types in their signatures, which Mono has not: this domain
            // gets empty types of those names, enough to load them (nothing of WPF runs here).
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationFramework" ? Wpf.Value : null;
        }

        private static readonly Lazy<Assembly> Wpf = new Lazy<Assembly>(() =>
        {
            var module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run)
                .DefineDynamicModule("PresentationFramework");
            foreach (var name in new[] { "System.Windows.FrameworkElement", "System.Windows.Controls.UserControl" })
                module.DefineType(name, TypeAttributes.Public).CreateType();
            module.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int)).CreateType();
            return module.Assembly;
        });

        private string _port;

        public override object InitializeLifetimeService() => null;

        public void Start(int port, string logs)
        {
            _port = "localhost:" + port;
            AccountsShell.Start(logs);
            ApplicationSettings.Current.Domain = _port;
            // As the plug-in's OnGetContent does with the host's sender.
            At.Application.Elf2Serwis.Manager.UserManager.Current.SetUserSender(UserSenderManager.Current);
        }

        /// <summary>The permissions granted, in their order, and ";read-only" where no frame may be edited.</summary>
        public static string Grants(Func<Permission, bool> granted, bool readOnly)
            => string.Join(",", Enum.GetValues(typeof(Permission)).Cast<Permission>().Where(granted)) + (readOnly ? ";read-only" : "");

        /// <summary>What the plug-in's PermissionManager grants the signed-in user.</summary>
        public string PluginGrants => Grants(PluginPermissions.Current.HasPermission, PluginPermissions.Current.IsReadOnly);

        public string Text(string key) => At.Application.Core.Languages.LanguageManager.String(key);

        /// <summary>Points the clients at a port where nothing listens (the service is down), or back.</summary>
        public void ServiceDown(bool down) => ApplicationSettings.Current.Domain = down ? "localhost:1" : _port;

        private static UserManager Users => UserManager.Current;

        /// <summary>
        /// Runs call and returns its first outcome: "user:&lt;id&gt;" or "nouser" (CurrentUserChanged), "error:&lt;message&gt;",
        /// "done" (WebOperationSuccessful), "changed" (UsersListChanged), "alert:&lt;message&gt;", "users:&lt;names&gt;" or "licence".
        /// </summary>
        private static string Outcome(Action call)
        {
            string outcome = null;
            var done = new ManualResetEventSlim();
            void Set(string o) { if (outcome == null) { outcome = o; done.Set(); } }
            EventHandler<CurrentUserChangedEventArgs> user = (s, e) => Set(e.User == null ? "nouser" : "user:" + e.User.UserId);
            EventHandler<WebServiceExceptionEventArgs> error = (s, e) => Set("error:" + e.Message);
            VoidEventHandler success = () => Set("done"), changed = () => Set("changed"), licence = () => Set("licence");
            UserListUpdateHandler list = l => Set("users:" + string.Join(",", l.Select(u => u.UserName + (u.IsActive ? "" : "(blocked)"))));
            Action<string> alert = m => Set("alert:" + m);
            Users.CurrentUserChanged += user; Users.ErrorOccured += error; Users.WebOperationSuccessful += success;
            Users.UsersListChanged += changed; Users.LicenceIsValidated += licence; Users.UsersListUpdate += list; AccountsShell.Alert += alert;
            try
            {
                call();
                return done.Wait(30000) ? outcome : "timeout";
            }
            finally
            {
                Users.CurrentUserChanged -= user; Users.ErrorOccured -= error; Users.WebOperationSuccessful -= success;
                Users.UsersListChanged -= changed; Users.LicenceIsValidated -= licence; Users.UsersListUpdate -= list; AccountsShell.Alert -= alert;
            }
        }

        public string LogIn(string login, string password, bool autoLogin = false) => Outcome(() => Users.LoginUser(login, password, autoLogin));

        /// <summary>What a later start of the shell finds: no user in memory, then AutoLogin from credits.txt.</summary>
        public string AutoLogin()
        {
            Users.CurrentUser = null;
            return Users.AutoLogin() ? "user:" + Users.CurrentUser.UserId : "nouser";
        }

        /// <summary>Forgets the logged user and credits.txt, as on another computer.</summary>
        public void Forget()
        {
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AT", "Shell.Tests.Accounts", "credits.txt"));
            Users.CurrentUser = null;
        }

        public bool CredentialsSaved => UserManager.CredentialFileExist;

        public string Session => Users.CurrentUser?.LoginSessionId;

        public string LogOut() => Outcome(() => Users.LogoutCurrentUser());

        public string RemindPassword(string login, string email) => Outcome(() => Users.PasswordRemind(login, email));

        /// <summary>Changes the password in the window's view model; when the server has done it, waits for the window to close.</summary>
        public string ChangePassword(string oldPassword, string newPassword)
        {
            var closed = new ManualResetEventSlim();
            using (var window = new ChangePasswordWindowViewModel { CloseCommand = new GalaSoft.MvvmLight.Command.RelayCommand(closed.Set) })
            {
                window.OldPassword = oldPassword;
                window.NewPassword = window.NewPassword2 = newPassword;
                var outcome = Outcome(() => window.SaveCommand.Execute(null));
                return outcome == "done" && !closed.Wait(30000) ? "open" : outcome;
            }
        }

        public string CheckLicence(Guid key) => Outcome(() => Users.CheckLicence(key));

        public string AddSupervisor(string login) => Outcome(() => Users.AddSupervisor(new At.Application.Core.AuthenticationService.RegisterModel
        {
            UserName = login, Password = "pw", FirstName = "Anna", LastName = "Nowak", Email = "anna@example.com", InstitutionName = "Ciepłownia",
            Street = "Długa", BuildingNumber = "1", PostCode = "76-200", City = "Słupsk"
        }, Guid.NewGuid()));

        /// <summary>The users list with the configurations and permissions views it is chained after.</summary>
        public string UsersList(bool onlyActive = false)
        {
            string profiles = null;
            PermissionsListUpdate(p => profiles = p);
            var users = Outcome(() => Users.GetUsersData(onlyActive));
            return users + ";" + profiles;
        }

        private void PermissionsListUpdate(Action<string> seen)
        {
            UserPermissionsHandler handler = null;
            handler = l => { Users.PermissionsListUpdate -= handler; seen(string.Join(",", l.Select(p => p.UserId + "=" + p.PermissionProfileName))); };
            Users.PermissionsListUpdate += handler;
        }

        /// <summary>
        /// Adds a user as the users screen does: the edit form gets the screen's new user, whose row of the application
        /// is switched on with the profile chosen (as its permission control does), and saves it.
        /// </summary>
        public string AddUser(string login, int? profile)
        {
            var screen = (UsersControlViewModel)Activator.CreateInstance(typeof(UsersControlViewModel), true);
            for (int i = 0; i < 300 && screen.Users == null; i++)
                Thread.Sleep(100);
            var user = screen.NewUser();
            screen.Dispose();
            var row = user.PermissionProfileInfoViews.Single(p => p.ApplicationId == AccountsStandIn.Application);
            row.CanUseApp = true;
            row.SelectedProfile = row.PermissionProfiles.Single(p => p.Id == profile);
            var form = new EditUserWindowViewModel { User = user, Login = login, FirstName = "Jan", LastName = "Kowalski", Email = login + "@example.com" };
            return Outcome(() => form.SaveCommand.Execute(null));
        }

        public int UserId(string login)
        {
            IEnumerable<EmployeeLightView> users = null;
            UserListUpdateHandler handler = l => users = l.ToList();
            Users.UsersListUpdate += handler;
            Outcome(() => Users.GetUsers(false, null));
            Users.UsersListUpdate -= handler;
            return users.Single(u => u.UserName == login).Id;
        }

        public string EditUser(string login, string newLogin, int? profile)
        {
            var view = Users.FromEmployeeLightView(new EmployeeLightView { Id = UserId(login), UserName = newLogin, FirstName = "Jan", LastName = "Nowy" },
                new[] { new PermissionsProfileInfo { ApplicationId = AccountsStandIn.Application, PermissionsProfileId = profile, SessionLenght = 2 } });
            return Outcome(() => Users.UpdateUser(view));
        }

        public string ResetPassword(string login) { var id = UserId(login); return Outcome(() => Users.ResetPassword(id)); }

        public string ToggleActive(string login, bool isActive) { var id = UserId(login); return Outcome(() => Users.ToggleUserActive(id, isActive)); }

        public string KillSessions(string login) { var id = UserId(login); return Outcome(() => Users.KillEmployeeSessions(id)); }

        /// <summary>The log folder that the plug-in hands on for sending after a login.</summary>
        public string ClientLogs => AccountsShell.Logs.DirectoryPath;

        /// <summary>
        /// ExternalLogsManager's zip-and-send step. Under Mono the steps around it stop at the folder and file
        /// access rules (GetAccessControl: not supported on this platform), so it is called by itself.
        /// </summary>
        public void ZipAndSend()
        {
            var send = typeof(ExternalLogsManager).GetMethod("ZipAndSend", BindingFlags.Instance | BindingFlags.NonPublic);
            send.Invoke(ExternalLogsManager.Current, new object[] { AccountsShell.Logs.LogKey, AccountsShell.Logs.DirectoryPath, false, null });
        }

        /// <summary>Whether the log service's settings, as ExternalLogsManager reads them before sending, ask for the logs (null: unread).</summary>
        public bool? SendLogs => ((At.Application.Core.Models.LogServiceServerSettings)typeof(ExternalLogsManager)
            .GetMethod("GetServerSettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ExternalLogsManager.Current, null))?.SendLogs;
    }

    /// <summary>The plug-in and the dialog manager of the accounts domain (loaded only after the WPF names resolve).</summary>
    internal static class AccountsShell
    {
        public static event Action<string> Alert;

        public static Log Logs { get; private set; }

        public static void Start(string logs)
        {
            Logs = new Log { DirectoryPath = logs };
            new Dialogs();
            new Plugin();
        }

        internal class Log : IDefinitionExternalLog
        {
            public string DirectoryPath { get; set; }
            public bool DeleteDirectoryAfterSend { get; set; }
            public string LogKey => "AccountsLogs";
        }

        private class Dialogs : DialogManagerBase
        {
            protected override void ChooseFolderDialog(Action<string> pathresultcallback) { }
            public override void SaveFileDialog(string extension, string defaultName, Action<string> pathResultCallback) { }
            public override void OpenFileDialog(string extension, Action<string> pathResultCallback) { }
            public override void ShowMessage(string message, string caption) { }
            public override void ShowAlert(string message, string caption) => Alert?.Invoke(message);
            public override void ShowAlert(System.Windows.FrameworkElement content, string caption) { }
            public override int ShowCustomAlert(string message, string caption, string[] buttonsText) => 0;
            // The session-already-exists question is answered yes.
            public override void ShowQuestion(string message, string caption, System.Windows.MessageBoxResult[] buttonsRequired, Action<System.Windows.MessageBoxResult> resultCallback)
                => resultCallback(System.Windows.MessageBoxResult.Yes);
            public override void ShowContentQuestion(System.Windows.FrameworkElement content, string caption, System.Windows.MessageBoxResult[] buttonsRequired, Action<System.Windows.MessageBoxResult> resultCallback) { }
            public override System.Windows.MessageBoxResult ShowQuestionDialog(string message, string caption, System.Windows.MessageBoxResult[] buttonsRequired) => System.Windows.MessageBoxResult.Yes;
        }

        private class Plugin : Main
        {
            public Plugin() : base(new ApplicationInfo(null, UserSenderManager.Current, null, At.Application.Model.Themes.ThemesTypes.Dark)) { }
            public override string ApplicationName => "Test";
            public override string ApplicationDescription => "Test";
            public override Guid ApplicationGuid => AccountsStandIn.Application;
            public override bool RequiresLogin => true;
            public override IDefinitionExternalLog[] ExternalLogsByUserLogin => new IDefinitionExternalLog[] { Logs };
            public override string[] CultureInfoNames => new string[0];
            public override ThemesTypes[] ThemesTypes => new At.Application.Model.Themes.ThemesTypes[0];
            public override void OnSetResources() { }
            public override void OnClearResources() { }
            public override void SetToken(string token) { }
            protected override void OnApplicationLoaded() { }
            protected override System.Windows.Controls.UserControl OnGetContent() => null;
            protected override System.Windows.Controls.UserControl OnGetToolBarInfo() => null;
            protected override MenuModel OnGetMenuModel() => null;
            protected override void OnDispose() { }
        }
    }
}
