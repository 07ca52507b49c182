/*
 * Connects the heat-meter service module to the host application. The host calls the overrides
 * here to merge and remove resources, to build the main content, toolbar and menu, and to add the
 * side panels once the module has loaded. OnGetContent points the dialog, log and user managers at
 * the host's senders and puts the configuration panel into a shared container; menu commands later
 * swap that container's content between lazily created panels. Two event handlers link the parts:
 * edit-mode changes disable every menu command while a frame is being edited, and heat-meter state
 * changes are reduced to a busy flag passed to BusyAgregator. OnGetContent must run before any
 * menu command executes, since the commands write into the container it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using At.Application.Elf2Serwis.Controls.ToolBars;
using At.Application.Elf2Serwis.Controls.EditControls;
using GalaSoft.MvvmLight.Command;

using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Model;
using At.Application.Model.Controls;
using At.Application.Model.Logs;
using At.Application.Model.Themes;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Panel.Calibration;
using At.Application.Elf2Serwis.Panel.Archives;
using At.Application.Elf2Serwis.Panel.Events;
using At.Application.Elf2Serwis.Panel.SerialOperations.Views;
using At.Application.Elf2Serwis.IoC;

namespace At.Application.Elf2Serwis
{
    public class Main : Model.Main
    {
        #region User Controls

        /// <summary>
        /// Each panel is created on first use and kept for the module's lifetime, so going back to
        /// a panel shows the same instance with its state intact; the configuration panel is also
        /// created eagerly in OnGetContent.
        /// </summary>
        private Panel.GenericControl _genericControl;
        private Panel.DiagnosticsControl _diagnosticsControl;
        private Panel.ConfigurationControl _configurationControl;
        private ArchivePanel _archivePanel;
        private EventPanel _eventPanel;
        private PanelSerialOperations _panelSerialOperations;

        #endregion

        #region Commands

        /// <summary>
        /// Built once in OnGetMenuItemModel and kept so FrameEditControl_IsEditModeChange can make
        /// bindings re-query their CanExecute; they stay null until the menu has been built.
        /// </summary>
        private RelayCommand _configurationCommand;
        private RelayCommand _diagnosticsCommand;
        private RelayCommand _archivePanelCommand;
        private RelayCommand _eventCommand;
        private RelayCommand _serialOperationsCommand;

        #endregion

        /// <summary>
        /// Last busy value reported; written in Current_StateChange and read again later from the
        /// thread-pool callback that reports the idle state.
        /// </summary>
        private bool _isBusy = false;



        public override ThemesTypes[] ThemesTypes { get; } = {
            At.Application.Model.Themes.ThemesTypes.Dark,
            At.Application.Model.Themes.ThemesTypes.Light,
        };

        public Main(ApplicationInfo applicationInfo) : base(applicationInfo)
        {
            // Reads the assembly's informational version string, whose "+Branch.master" marker
            // selects the shortened display below.
            var version = ((AssemblyInformationalVersionAttribute)this.GetType()
                            .Assembly
                            .GetCustomAttributes(true)
                            .FirstOrDefault(x => x is AssemblyInformationalVersionAttribute))
                          .InformationalVersion ?? "";

            // Master builds show only Major.Minor.Build, with a trailing space from the format
            // string; every other build shows the raw informational string.
            if (version?.Contains("+Branch.master") == true)
            {
                var tmp = GetVersion(version);
                ApplicationSemanticVersion = string.Format("{0}.{1}.{2} ", tmp.Major, tmp.Minor, tmp.Build);
            }
            else
            {
                ApplicationSemanticVersion = version;
            }
        }

        /// <summary>
        /// Turns every non-digit into a separator, drops empty pieces and builds a Version from at
        /// most four numbers; with more than four, the first three plus the fifth are used.
        /// Example: "3.2.1-beta.4+Branch.master.5" gives pieces 3, 2, 1, 4, 5, so the result is
        /// 3.2.1.5. Input with no digits makes Aggregate throw, and a single number makes the
        /// Version constructor throw, since it needs at least a major and a minor part.
        /// </summary>
        public static Version GetVersion(string input)
        {
            var verString = Regex
                .Replace(input, @"\D", ".")
                .Split('.')
                .Where(e => e != "")
                .ToArray();

            return new Version(verString.Count() > 4 ? verString.Take(3).Aggregate((i, j) => i + "." + j) + "." + verString[4] : verString.Aggregate((i, j) => i + "." + j));
        }


        #region Override OnGet...

        public override string ApplicationDescription => "";
        public override string ApplicationName => LanguageManager.Current.GetString("ProductName", false);
        public override bool RequiresLogin => true;
        public override string[] CultureInfoNames { get; }
        public override Guid ApplicationGuid => new Guid("3A7E2C56-967C-401F-99D6-01089E1C1036");
        /// <summary>
        /// A new array holding both external log definitions is built on every read.
        /// </summary>
        public override IDefinitionExternalLog[] ExternalLogsByUserLogin => new List<IDefinitionExternalLog>() { new ATApplicationExternalLog(), new ElfSerwisExternalLog() }.ToArray();
        #endregion

        public override void OnSetResources()
        {
            // The content path is handed to ApplicationManager here and again in OnGetContent, so
            // either entry point leaves it set.
            ApplicationManager.Current.ApplicatioContentPath = ApplicatioContentPath;

            LanguageManager.UiCulture = ApplicationInfo.CultureInfo;

            // OnClearResources matches this exact URI string to find the dictionary; changing it
            // here alone would leave the dictionary merged after the module unloads.
            var dictionary = new ResourceDictionary()
            {
                Source = new Uri("/At.Application.Elf2Serwis;component/Assets/ResourceDictionary.xaml", UriKind.RelativeOrAbsolute)
            };
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(dictionary);

        }

        public override void OnClearResources()
        {
            // Matching by OriginalString removes only the dictionary that OnSetResources added; if
            // none is found, nothing changes.
            var dictionary = System.Windows.Application.Current.Resources.MergedDictionaries
                .FirstOrDefault(d => d.Source != null && d.Source.OriginalString == "/At.Application.Elf2Serwis;component/Assets/ResourceDictionary.xaml");
            if (dictionary != null)
                System.Windows.Application.Current.Resources.MergedDictionaries.Remove(dictionary);
        }

        public override void SetToken(string token)
        {
        }

        public override void ClosingRequest(Action<bool> closingCollback)
        {
            // Reports true without any check, so the host may always close the module.
            closingCollback?.Invoke(true);
        }

        /// <summary>
        /// Side panels are added in call order. Permission checks decide which optional panels
        /// appear, while connection, network number, customer number, files location and read-time
        /// display are always added.
        /// </summary>
        protected override void OnApplicationLoaded()
        {
            OnShowSubContent(this, new SideConnectionControl(), true);
            OnShowSubContent(this, new SideNetworkNumberControl());
            OnShowSubContent(this, new SideCustomerNumberControl());

            if (PermissionManager.Current.HasPermission(Permission.HeatTest)) { 
                OnShowSubContent(this, new HeatTestControl());
                }

            OnShowSubContent(this, new FilesLocationControl());

            if (PermissionManager.Current.HasPermission(Permission.GeneratingReports))
                OnShowSubContent(this, new RaportGeneratorControl());

            if (PermissionManager.Current.HasPermission(Permission.Calibration))
            {
                OnShowSubContent(this, new TemperatureCalibrationControl());
                OnShowSubContent(this, new FlowTransducerCharacteristics());
            }

            if (PermissionManager.Current.HasPermission(Permission.DeviceLogs))
                OnShowSubContent(this, new SideLogsControl());
             OnShowSubContent(this, new SideReadTimeDisplayControl());

            if (PermissionManager.Current.HasPermission(Permission.LegalizationMode)){
                OnShowSubContent(this, new SettingsOperatingMode());
                }

            if (PermissionManager.Current.HasPermission(Permission.ResetEventDetails))
                OnShowSubContent(this, new SideEventControl());
            if (PermissionManager.Current.HasPermission(Permission.GlobalCounters))
            {
                OnShowSubContent(this, new GlobalCounterControl());
            }

            // Unsubscribing before subscribing leaves exactly one handler even if this method runs
            // more than once.
            HeatMeterManager.Current.StateChange -= Current_StateChange;
            HeatMeterManager.Current.StateChange += Current_StateChange;

            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;

        }

        protected override UserControl OnGetContent()
        {
            // Runs on every call, so the managers are pointed at the current host senders each
            // time the host asks for content.
            IoCConteiner.ConfigureConteiner();
            DialogManager.Current.SetSender(DialogSender);
            LogManager.Current.SetLoger(LogerSender);
            UserManager.Current.SetUserSender(ApplicationInfo.UserSender);
            ApplicationManager.Current.ApplicatioContentPath = ApplicatioContentPath;

            // Controls are reused across calls, but the content is always reset to the
            // configuration panel, which matches the menu item marked IsSelected.
            if (_genericControl == null)
            {
                _genericControl = new Panel.GenericControl();
            }
            if (_configurationControl == null)
            {
                _configurationControl = new Panel.ConfigurationControl();
            }
            _genericControl.Content = _configurationControl;
            return _genericControl;
        }

        protected override UserControl OnGetToolBarInfo()
        {
            // The toolbar is created on the first request, and the same instance is returned
            // afterwards.
            return _toolBarControl ?? (_toolBarControl = new ToolBarControl());
        }

        #region ToolBar

        private ToolBarControl _toolBarControl;
        #endregion

        #region Menu

        protected override MenuModel OnGetMenuModel()
        {
            return new MyMenu(OnGetMenuItemModel());
        }

        /// <summary>
        /// Each command is created once. Executing it puts a lazily created panel into the shared
        /// container, and its CanExecute is false while FrameEditControl.IsEditMode is set, so no
        /// panel switch can happen during a frame edit. The commands rely on _genericControl
        /// already existing, which OnGetContent ensures.
        /// </summary>
        protected MenuItemModel[] OnGetMenuItemModel()
        {

            _configurationCommand = _configurationCommand ?? (_configurationCommand = new RelayCommand(
                () =>
                {
                    _genericControl.Content = _configurationControl ?? (_configurationControl = new Panel.ConfigurationControl());
                },
                () => !FrameEditControl.IsEditMode));

            _diagnosticsCommand = _diagnosticsCommand ?? (_diagnosticsCommand = new RelayCommand(
                () =>
                {
                    _genericControl.Content = _diagnosticsControl ?? (_diagnosticsControl = new Panel.DiagnosticsControl());
                },
                () => !FrameEditControl.IsEditMode));

            _eventCommand = _eventCommand ?? (_eventCommand = new RelayCommand(
                () =>
                {
                    _genericControl.Content = _eventPanel ?? (_eventPanel = new EventPanel());
                },
                () => !FrameEditControl.IsEditMode));

            _serialOperationsCommand = _serialOperationsCommand ?? (_serialOperationsCommand = new RelayCommand(
                () =>
                {
                    _genericControl.Content = _panelSerialOperations ?? (_panelSerialOperations = new PanelSerialOperations());
                },
                () => !FrameEditControl.IsEditMode));

            _archivePanelCommand = _archivePanelCommand ?? (_archivePanelCommand = new RelayCommand(
                () =>
                {
                    _genericControl.Content = _archivePanel ?? (_archivePanel = new ArchivePanel());
                },
                () => !FrameEditControl.IsEditMode));

            // Only users with the SerialOperation permission get the fifth item. Both lists mark
            // configuration as selected, matching the panel that OnGetContent shows first.
            if (PermissionManager.Current.HasPermission(Permission.SerialOperation))
            {
                return new[]
                {
                    new MenuItemModel(LanguageManager.String("Config_MenuItem"), _configurationCommand, "/At.Application.Elf2Serwis;component/Icon/Images/konfiguracja_24x24.png") { IsSelected =true },

                    new MenuItemModel(LanguageManager.String("Diagnostic_MenuItem"), _diagnosticsCommand, "/At.Application.Elf2Serwis;component/Icon/Images/diagnostyka_24x24.png"),

                    new MenuItemModel(LanguageManager.String("Archive_MenuItem"), _archivePanelCommand, "/At.Application.Elf2Serwis;component/Icon/Images/archiwa_24x24.png"),

                    new MenuItemModel(LanguageManager.String("Events_MenuItem"), _eventCommand, "/At.Application.Elf2Serwis;component/Icon/Images/zdarzenia_24x24.png"),

                    new MenuItemModel(LanguageManager.String("SerialOperation_MenuItem"), _serialOperationsCommand, "/At.Application.Elf2Serwis;component/Icon/Images/operacje_seryjne_24x24.png"),
                };
            }
            else
            {
                return new[]
                {
                    new MenuItemModel(LanguageManager.String("Config_MenuItem"), _configurationCommand, "/At.Application.Elf2Serwis;component/Icon/Images/konfiguracja_24x24.png") { IsSelected =true },

                    new MenuItemModel(LanguageManager.String("Diagnostic_MenuItem"), _diagnosticsCommand, "/At.Application.Elf2Serwis;component/Icon/Images/diagnostyka_24x24.png"),

                    new MenuItemModel(LanguageManager.String("Archive_MenuItem"), _archivePanelCommand, "/At.Application.Elf2Serwis;component/Icon/Images/archiwa_24x24.png"),

                    new MenuItemModel(LanguageManager.String("Events_MenuItem"), _eventCommand, "/At.Application.Elf2Serwis;component/Icon/Images/zdarzenia_24x24.png"),
                };
            }
        }

        #endregion

        protected override void OnDispose()
        {
            HeatMeterManager.Current.StateChange -= Current_StateChange;
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;

            DialogManager.Current.Dispose();
            LogManager.Current.Dispose();
            PermissionManager.Current.Dispose();
        }

        /// <summary>
        /// Invoke runs the notifications on the UI thread, where command bindings re-query
        /// CanExecute; the null checks cover a change that arrives before the menu has built the
        /// commands.
        /// </summary>
        private void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            LogManager.Current.OnTraceLogSend("Main.FrameEditControl_IsEditModeChange", $"{frameEditControl?.GetType()?.Name} IsEditMode: {isEditMode}");
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                _configurationCommand?.RaiseCanExecuteChanged();
                _diagnosticsCommand?.RaiseCanExecuteChanged();
                _archivePanelCommand?.RaiseCanExecuteChanged();
                _eventCommand?.RaiseCanExecuteChanged();
                _serialOperationsCommand?.RaiseCanExecuteChanged();
            });
        }

        /// <summary>
        /// Any state other than Wait counts as busy, and a state that leaves the flag unchanged is
        /// ignored, so repeated busy states send nothing.
        /// </summary>
        private void Current_StateChange(HeatMeterManager sender, HeatMeterManagerState state)
        {
            LogManager.Current.OnTraceLogSend("Main.Current_StateChange", $"{state}");

            var busy = !(state == HeatMeterManagerState.Waiting);

            if (_isBusy == busy)
                return;

            _isBusy = busy;
            
            LogManager.Current.OnTraceLogSend("Main.IsBusyChanged", $"{_isBusy}");
            // Becoming busy is reported at once, while becoming idle is reported from the thread
            // pool after up to 500 ms. The callback reports whatever _isBusy holds when it reaches
            // the dispatcher. So for busy, Wait, busy within that window, the callback sends true
            // again rather than false, and if the flag is already busy when the callback starts,
            // it skips the sleep.
            if (_isBusy)
            {
                BusyAgregator.IsBusyChanged(this, _isBusy);
            }
            else
            {
                System.Threading.ThreadPool.QueueUserWorkItem(s =>
                {
                    if (!_isBusy)
                        Thread.Sleep(500);

                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        LogManager.Current.OnTraceLogSend("Main.IsBusyChanged(ThreadPool)", $"{_isBusy}");
                        BusyAgregator.IsBusyChanged(this, _isBusy);
                    });
                });
            }
        }
    }



    #region Menu

    /// <summary>Menu</summary> 
    public class MyMenu : MenuModel
    {
        /// <summary>Widoczność ExitButton</summary>
        public override bool IsExitButtonVisibility => true;

        /// <summary>Konstruktor Menu</summary>
        public MyMenu(IEnumerable<MenuItemModel> items)
            : base(items)
        {
            // Shows and enables the menu as soon as it is built.
            OnVisibilityChange(true);
            OnEnabledChange(true);
        }

    }

    #endregion

}
