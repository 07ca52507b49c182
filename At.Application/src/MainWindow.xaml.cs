/*
 * Runs the startup window: it starts the application manager, waits for the content manager to
 * report which applications are available, and then either shows a picker list or opens one
 * application directly. When the content manager raises DisplayMain, a new ApplicationContent
 * window is shown and this window is collapsed. With one application, the content window becomes
 * the application's main window and closing it goes through the user manager's closing request;
 * with several, closing it shows this window again. An assembly resolve handler lets the chosen
 * application's assembly load its dependencies and satellite resources from its own folder under
 * "Application".
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using At.Application.Controls;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Core.Models;
using At.Application.Helpers;
using At.Application.Manager;
using At.Application.Settings;

namespace At.Application
{
    /// <summary>
    /// Logika interakcji dla klasy MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Fields

        /// <summary>
        /// True once a single application is opened directly, either by a GUID argument or because
        /// only one exists; Current_CurrentMainChange reads it to choose which close handler the
        /// content window gets.
        /// </summary>
        private bool _isOneStateAplikation;

        #endregion

        #region Constructor

        public MainWindow()
        {
            InitializeComponent();

            Loaded += MainWindow_Loaded;
            Unloaded += MainWindow_Unloaded;
        }


        #endregion

        #region private method

        /// <summary>
        /// Disposes the application manager, detaches both content-manager handlers and disposes
        /// the content manager; any exception here is only logged.
        /// </summary>
        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ApplicationManagerBase.Current.Dispose();
                ConntentManagerBase.Current.Initialized -= Current_Initialized;
                ConntentManagerBase.Current.DisplayMain -= Current_CurrentMainChange;
                ConntentManagerBase.Current.Dispose();
            }
            catch (Exception ex)
            {
                LoggerManager.Current.ExeptionLogSend(this, ex);
            }
        }

        /// <summary>
        /// Used when several applications are offered: the handler detaches itself from the closed
        /// content window and makes this window visible again so another application can be picked.
        /// </summary>
        private void Content_Closed(object sender, EventArgs e)
        {
            if (sender is Window window)
                window.Closed -= Content_Closed;
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The close callback may run on any thread, so this window is closed through
        /// Dispatcher.Invoke.
        /// </summary>
        private void Content_Quit(object sender, EventArgs e)
        {
            UserManager.Current.ClosingRequest(() =>
            {
                Dispatcher.Invoke(new Action(Close));
            });
        }

        private void Current_CurrentMainChange(ApplicationMain applicationMain)
        {
            if(applicationMain != null)
                Dispatcher.Invoke(new Action(() =>
                {
                    // Removing before adding keeps the resolve handler attached only once, even
                    // when applications are opened one after another.
                    AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                    var content = new ApplicationContent(applicationMain);

                    // In one-application mode both content-manager handlers are detached so no
                    // further application is displayed, and the content window is sized by
                    // ApplicationUserSize and made Application.Current.MainWindow.
                    if (_isOneStateAplikation)
                    {
                        ConntentManagerBase.Current.Initialized -= Current_Initialized;
                        ConntentManagerBase.Current.DisplayMain -= Current_CurrentMainChange;

                        System.Windows.Application.Current.MainWindow = content;

                        ApplicationUserSize.InitializeSize(content);
                        content.Show();

                        // Closing this content window goes through Content_Quit, which ends with
                        // this hidden window closing too.
                        content.Closed += Content_Quit;

                        this.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        content.Show();
                        content.Closed += Content_Closed;
                        this.Visibility = Visibility.Collapsed;
                    }
                }));
        }

        /// <summary>
        /// Resolves a dependency only when the requesting assembly is the one that defines the
        /// current main application's type; otherwise it returns null. For example, "Foo.resources,
        /// Culture=pl-PL" requested by assembly Bar maps to
        /// Application\Bar\pl-PL\Foo.resources.dll, and "Foo, Version=..." maps to
        /// Application\Bar\Foo.dll, since Path.Combine skips the empty culture part.
        /// </summary>
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.RequestingAssembly?.FullName == ConntentManagerBase.Current.CurrentMain?.Main?.GetType().Assembly.FullName)
            {
                // The simple assembly name is the text before the first comma of the full display
                // name.
                var nagme = args.Name.Split(',')[0];
                var resource = nagme.EndsWith(".resources");
                var path = System.IO.Path.Combine("Application", args.RequestingAssembly?.GetName().Name, resource ? new System.Reflection.AssemblyName(args.Name).CultureName : string.Empty, $"{nagme}.dll");
                // A missing file falls through to the null return.
                if (System.IO.File.Exists(path))
                    return System.Reflection.Assembly.LoadFrom(path);
            }
            return null;
        }

        /// <summary>
        /// Called when the content manager finishes loading. The list is read on the raising thread
        /// and the choice is made on the UI thread; with no applications nothing changes and the
        /// logo stays shown.
        /// </summary>
        private void Current_Initialized(object sender)
        {
            var applications = ConntentManagerBase.Current.GetApplicationMains();
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (applications.Any())
                {
                    // An argument of the form GUID=value, with a case-insensitive key, selects an
                    // application by ApplicationGuid, compared in lowercase; an argument without
                    // '=' yields an empty string to compare.
                    if (App.Args.FirstOrDefault(arg => arg.Split('=')[0].ToUpper() == "GUID") is string guidStr)
                    {
                        var guid = (guidStr.Split('=').ElementAtOrDefault(1) ?? string.Empty).ToLower();

                        var application = applications.FirstOrDefault(a => a.Main.ApplicationGuid.ToString().ToLower() == guid);
                        // An unknown GUID is traced, reported as a fatal error, and this window is
                        // closed.
                        if (application == null)
                        {
                            LoggerManager.Current.TraceLogSend(this, "Inicjalizacja aplikacji", $"Brak aplikacji z Guid={guid}");
                            DialogManagerBase.Current.ShowAlert(LanguageManager.Current.GetString("Err_AplicationNotFound"), LanguageManager.Current.GetString("FatalError"));
                            this.Close();
                            return;
                        }

                        // The flag is set before SetMain so it is already true if the content
                        // window is created during that call.
                        _isOneStateAplikation = true;
                        ConntentManagerBase.Current.SetMain(application);
                        return;
                    }
                    else if (applications.Length > 1)
                    {
                        this.LogoPlace.Visibility = Visibility.Collapsed;
                        this.ApplicationsListPlace.Children.Add(new ApplicationsListControl(applications));
                        this.ApplicationsListPlace.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Exactly one application: it is opened directly in one-application mode.
                        _isOneStateAplikation = true;
                        ConntentManagerBase.Current.SetMain(applications.First());
                    }
                }

            }));
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The new instance is discarded; the next line reads
                // ApplicationManagerBase.Current, which the code relies on the constructor having
                // set.
                if (ApplicationManagerBase.Current == null)
                    new ApplicationManager();
                ApplicationManagerBase.Current.Initialize();

                // Detaching before attaching prevents a second subscription if Loaded fires again.
                ConntentManagerBase.Current.Initialized -= Current_Initialized;
                ConntentManagerBase.Current.Initialized += Current_Initialized;

                ConntentManagerBase.Current.DisplayMain -= Current_CurrentMainChange;
                ConntentManagerBase.Current.DisplayMain += Current_CurrentMainChange;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and a fatal alert is shown, but the window stays
                // open.
                LoggerManager.Current.ExeptionLogSend(this, ex);
                DialogManagerBase.Current.ShowAlert(LanguageManager.Current.GetString("MainWindowError"), LanguageManager.Current.GetString("FatalError"));
            }
        }
        #endregion

    }
}
