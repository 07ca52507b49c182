/*
 * Builds the main application screen from the content that Main supplies: menu, toolbar, work
 * area, an optional bottom area, a log pane and a column of sub-content widgets. The constructor
 * reads persisted per-application settings, places the content and subscribes to logger, dialog
 * and sub-content events. The one-time Loaded handler then restores each widget's saved state, the
 * menu's collapsed flag and the log pane height, and starts writing changes back. Widget and menu
 * state live in two dictionaries that mirror AtSetting strings and are re-serialized whenever they
 * change. Dispose detaches the constructor's handlers and clears the placed content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using At.Application.Controls.Authorization.ViewModels;
using System.Threading;
using At.Application.Core;
using At.Application.Core.Models;
using At.Application.Settings;
using At.Application.Manager;
using At.Application.Core.Manager;
using At.Application.Model.Logs;
using At.Application.Model.Controls;

using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using System.Windows.Controls.Primitives;
using Telerik.Windows.DragDrop;

using Application = System.Windows.Application;
using At.Application.Model;

namespace At.Application.Controls
{
    /// <summary>
    /// Interaction logic for MainContent.xaml
    /// </summary>
    public partial class MainContent : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Captured from the constructing thread in the constructor; because it is static, it is
        /// shared by every instance and holds the context of the most recently constructed one. It
        /// is used to post log-pane content swaps onto that thread.
        /// </summary>
        static SynchronizationContext context;

        private readonly Main _main;
        private LogsViewControl _logsViewControl;
	    /// <summary>
	    /// Created on first access, so the log view exists only once a display log arrives or
	    /// something reads this property; Dispose reads the field instead, so it does not create a
	    /// view just to clean it up.
	    /// </summary>
	    protected LogsViewControl LogsViewControl => _logsViewControl ?? (_logsViewControl = new LogsViewControl());

        /// <summary>
        /// The key is the application name joined directly to a widget title, with no separator,
        /// and the value is that widget's last known state; mirrors
        /// AtSetting.SubContentVisibilites.
        /// </summary>
        Dictionary<string, SubControl.SubContentVisibility> _subcontentVisualities = new Dictionary<string, SubControl.SubContentVisibility>();
        /// <summary>
        /// Maps each application name to whether its menu is collapsed; mirrors
        /// AtSetting.MenuCollapsed.
        /// </summary>
        Dictionary<string, bool> _menuCollapsedSettings = new Dictionary<string, bool>();

        MenuControl _menuControl;
        public MainContent(ApplicationMain applicationMain, ContentControl toolbarContentControl)
        {
            // Must run first, because the named elements used below, such as WidgetPlace, are
            // created here.
            InitializeComponent();
            context = SynchronizationContext.Current;
            WidgetPlace.SizeChanged += WidgetPlace_SizeChanged;


            if (applicationMain == null)
                throw new ArgumentNullException("applicationMain");

            if (applicationMain.Main == null)
                throw new ArgumentNullException("Main");

            // Loaded before the menu is built, because the menu's initial collapsed flag is read
            // from _menuCollapsedSettings.
            LoadApplicationsSettings();

            _main = applicationMain.Main;

            Model.ApplicationContent applicationContent = _main.GetApplicationContent();
            if (applicationContent != null)
            {
                if (applicationContent.MenuModel != null)
                {
                    // An application with no saved entry starts with its menu expanded.
                    var isCollapsed = _menuCollapsedSettings.ContainsKey(Main.Current.ApplicationName) ?
                        _menuCollapsedSettings[Main.Current.ApplicationName] :
                        false;

                    _menuControl = new MenuControl(applicationContent.MenuModel, isCollapsed);
                    MenuPlace.Content = _menuControl;
                }

                if (applicationContent.ToolBarInfo != null)
                {
                    applicationContent.ToolBarInfo.Background = (System.Windows.Media.Brush)System.Windows.Application.Current.Resources["ToolBarBrush"];
                    toolbarContentControl.Background = (System.Windows.Media.Brush)System.Windows.Application.Current.Resources["ToolBarBrush"];
                    toolbarContentControl.Content = applicationContent.ToolBarInfo;
                }

                WorkPlace.Content = applicationContent.Content;
            }

            LoggerManager.Current.RegistrationLog += Current_RegistrationLog;
            _main.ShowSubContent += _main_ShowSubContent;

            // When login is not required and more than one theme type exists, the configuration
            // widget is shown.
            if (!applicationMain.Main.RequiresLogin && applicationMain != null)
            {
                if (applicationMain.Main?.ThemesTypes?.Length > 1)
                {
                    _main.OnShowSubContent(this, new SubConfigControl());
                }

            }





            // Registers this screen's dialog and log senders with the shared managers so that
            // their messages are handled.
            DialogManagerBase.Current?.Handled(_main.DialogSender);
            LoggerManager.Current.HandleLogerSender(_main.LogerSender, true);
            LoggerManager.Current.HandleLogerSender(applicationMain.Main?.LogerSender, true);

	        _main.DialogSender.ShowContentBottom += DialogSender_ShowContentBottom;

	        var bootomProvider = _main.GetBootomProvider();
	        if (bootomProvider != null)
	        {
		        BottomPlace.Content = bootomProvider.GetBootomControl();
		        BottomPlace.Visibility = bootomProvider.ShowAtStart ? Visibility.Visible : Visibility.Collapsed;

		        // Queued through the dispatcher, so the provider can raise this from a non-UI
		        // thread without touching the element directly.
		        bootomProvider.VisibilityChanged += isVisible =>
			        Dispatcher.BeginInvoke(new Action(() =>
				        BottomPlace.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed));
	        }

            // Restoring saved widget and menu state waits for Loaded, after the widgets added
            // above exist; the handler detaches itself, so it runs only once.
            Loaded += ApplicationContent_Loaded;
	    }

	    /// <summary>
	    /// Temporarily replaces the log pane with a dialog's content, and puts the previous content
	    /// back as soon as that dialog content becomes hidden.
	    /// </summary>
	    private void DialogSender_ShowContentBottom(FrameworkElement content, Action closeCallback)
	    {
		    object tempContent = null;

		    // The swap is posted asynchronously to the captured context, so tempContent is filled
		    // in only when the post runs; the handler below reads it later, when the content is
		    // hidden.
		    context.Post((state) =>
		    {
			    tempContent = LogPlace.Content;

			    LogPlace.Content = content;
		    }, null);


		    DependencyPropertyChangedEventHandler visibleHandler = null;
		    // Declared before it is assigned so that the lambda can unsubscribe itself; it acts
		    // once for each time content is shown.
		    visibleHandler = (ss, ee) =>
		    {
			    // Only the change to hidden restores the pane; becoming visible is ignored.
			    if ((bool)ee.NewValue)
				    return;

			    content.IsVisibleChanged -= visibleHandler;

			    this.Dispatcher.Invoke(new Action(() =>
			    {
				    LogPlace.Content = tempContent;
			    }));
		    };
		    content.IsVisibleChanged += visibleHandler;
	    }

	    /// <summary>
	    /// Detaches the handlers the constructor attached to long-lived objects such as
	    /// LoggerManager.Current and _main, then disposes the menu and drops the child content.
	    /// </summary>
	    public void Dispose()
        {
            WidgetPlace.SizeChanged -= WidgetPlace_SizeChanged;
            LoggerManager.Current.RegistrationLog -= Current_RegistrationLog;

            if (_main != null)
            {
                _main.ShowSubContent -= _main_ShowSubContent;

                if (_main.DialogSender != null)
                {
                    
                    _main.DialogSender.ShowContentBottom -= DialogSender_ShowContentBottom;
                }
            }

	        Loaded -= ApplicationContent_Loaded;

           

            (MenuPlace.Content as MenuControl)?.Dispose();

            WidgetPlace.Children.Clear();

            WidgetHeader.Children.Clear();

            _logsViewControl?.ViewModel?.Cleanup();

            WorkPlace.Content = null;
        }

        /// <summary>
        /// Parses both settings strings as key=value items separated by ';'. For
        /// "AppA=true;;AppB=false;" the split gives "AppA=true", "", "AppB=false" and ""; the empty
        /// items, which the writers below produce by joining pairs that already end in ';', are
        /// skipped. A repeated key makes Dictionary.Add throw, and an item with no '=' or with an
        /// unparsable value also throws.
        /// </summary>
        private void LoadApplicationsSettings()
        {
            var subconrentVisualsArray = AtSetting.Current.SubContentVisibilites.Split(';');
            foreach (string item in subconrentVisualsArray)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    string[] pair = item.Split('=');
                    // Stored as the enum's number, written as a byte in
                    // UpdateSubControlsVisualitySettings, and cast back to the enum here.
                    _subcontentVisualities.Add(pair[0], (SubControl.SubContentVisibility)int.Parse(pair[1]));
                }
            }

            var menuCollapsedArray = AtSetting.Current.MenuCollapsed.Split(';');
            foreach (string item in menuCollapsedArray)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    string[] pair = item.Split('=');
                    _menuCollapsedSettings.Add(pair[0], bool.Parse(pair[1]));
                }
            }
        }

        /// <summary>
        /// Only display logs reach the pane. The first one sizes the log row to 150 with a minimum
        /// of 50 and places the lazily created log view, unless the pane already holds other
        /// content, such as a dialog shown at the bottom; the log is registered with the view model
        /// either way.
        /// </summary>
        private void Current_RegistrationLog(IDefinitionLog definitionLog)
        {
            if (definitionLog is IDefinitionDisplayLog)
            {
                if (LogPlace.Content == null)
                {
                    LogRow.MinHeight = 50;
                    LogRow.Height = new GridLength(150);

                    LogsViewControl.VerticalAlignment = VerticalAlignment.Stretch;
                    LogsViewControl.Margin = new Thickness(5, 0, 5, 0);

                    LogPlace.Content = LogsViewControl;
                }

                LogsViewControl.ViewModel.RegistrationLog(definitionLog as IDefinitionDisplayLog);

                LogGridSplitter.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Each request creates a new widget. It is wired so that closing turns it into a header
        /// button and disposing removes it, and it starts expanded or collapsed according to
        /// isExpanded.
        /// </summary>
        private void _main_ShowSubContent(object sender, SubContent content, bool isExpanded)
        {
            var subControl = new SubControl(content);
            subControl.Close += new CloseEventHandler(SubControl_Close);
            subControl.Disposed += new CloseEventHandler(SubControl_Disposed);
            subControl.SubContentPlace.Visibility = isExpanded ? Visibility.Visible : Visibility.Collapsed;

            if (isExpanded)
                subControl.ContentVisibility = SubControl.SubContentVisibility.Expanded;

            WidgetPlace.Children.Add(subControl);

            WidgetPlace.Visibility = Visibility.Visible;
            WidgetGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// When a widget expands, the content of the other widgets is hidden and any that were
        /// Expanded become Colapsed; in every case the states of all widgets are then saved.
        /// </summary>
        private void SubControl_ChengeVisibility(SubControl subControl, SubControl.SubContentVisibility visuality)
        {
            if (subControl == null)
                throw new ArgumentNullException("subControl");

            if (visuality == SubControl.SubContentVisibility.Expanded)
            {
                // The first child is skipped, so it is never collapsed here, and so are widgets
                // with the same title as the one expanding. Cast assumes every child is a
                // SubControl, which holds for the widgets this class adds.
                var visibilityChilds = WidgetPlace.Children.Cast<SubControl>().Skip(1).ToList();

                visibilityChilds.ForEach(child =>
                {
                    if (child.Title == subControl.Title)
                        return;

                    // Only an Expanded widget is downgraded to Colapsed below; a Closed widget
                    // keeps its state, so it stays closed.
                    child.SubContentPlace.Visibility = Visibility.Collapsed;

                    // Closed check in close
                    if (child.ContentVisibility == SubControl.SubContentVisibility.Expanded)
                        child.ContentVisibility = SubControl.SubContentVisibility.Colapsed;
                });

                subControl.SubContentPlace.Visibility = Visibility.Visible;
            }

            UpdateSubControlsVisualitySettings();
        }

        /// <summary>
        /// Adds or updates the state of every current widget, then rewrites the whole setting.
        /// Entries for widgets that are gone stay in the dictionary. Each entry is written as
        /// "key=number;" and the entries are joined with ';', so two entries give "A=x;;B=y;",
        /// which LoadApplicationsSettings reads back.
        /// </summary>
        private void UpdateSubControlsVisualitySettings()
        {
            foreach (var child in WidgetPlace.Children.Cast<SubControl>())
            {
                if (_subcontentVisualities.ContainsKey(Main.Current.ApplicationName + child.Title))
                {
                    _subcontentVisualities[Main.Current.ApplicationName + child.Title] = child.ContentVisibility;
                }
                else
                {
                    _subcontentVisualities.Add(Main.Current.ApplicationName + child.Title, child.ContentVisibility);
                }
            }

            AtSetting.Current.SubContentVisibilites = string.Join(";", _subcontentVisualities.Select(sv => $"{sv.Key}={(byte)sv.Value};"));
        }

        /// <summary>
        /// Removes the widget outright. The widget area is then hidden if no remaining widget is
        /// visible; with no children left, All returns true, so the area is hidden as well.
        /// </summary>
        private void SubControl_Disposed(SubControl subControl)
        {
            if (subControl == null)
                throw new ArgumentNullException("subControl");

            subControl.Visibility = Visibility.Collapsed;

            WidgetPlace.Children.Remove(subControl);

            if (WidgetPlace.Children.Cast<SubControl>().All(child => child?.Visibility != Visibility.Visible))
            {
                WidgetPlace.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Closing keeps the widget in WidgetPlace but hidden and marked Closed, and adds a header
        /// button that can reopen it.
        /// </summary>
        private void SubControl_Close(SubControl subControl)
        {
            if (subControl == null)
                throw new ArgumentNullException("subControl");

            subControl.Visibility = Visibility.Collapsed;
            subControl.ContentVisibility = SubControl.SubContentVisibility.Closed;

            if (WidgetPlace.Children.Cast<SubControl>().All(child => child?.Visibility != Visibility.Visible))
            {
                WidgetPlace.Visibility = Visibility.Collapsed;
            }

            var subHeaderControl = new SubHeaderControl(subControl);
            subHeaderControl.Click += SubHeaderControl_Click;

            WidgetHeader.Children.Add(subHeaderControl);
        }

        /// <summary>
        /// Reopens a closed widget in the Colapsed state, which shows its header but not its
        /// content, and removes the header button.
        /// </summary>
        private void SubHeaderControl_Click(SubHeaderControl subHeaderControl, SubControl subControl)
        {
            if (subHeaderControl == null)
                throw new ArgumentNullException("subHeaderControl");

            if (subControl == null)
                throw new ArgumentNullException("subControl");

            WidgetPlace.Visibility = Visibility.Visible;
            subControl.Visibility = Visibility.Visible;

            WidgetHeader.Children.Remove(subHeaderControl);

            subControl.ContentVisibility = SubControl.SubContentVisibility.Colapsed;
        }

        /// <summary>
        /// MinWidth only grows, so the widget column never shrinks back: widths of 200, then 300,
        /// then 250 leave MinWidth at 300.
        /// </summary>
        private void WidgetPlace_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WidgetPlace.ActualWidth > WidgetPlace.MinWidth)
                WidgetPlace.MinWidth = WidgetPlace.ActualWidth;
        }

        /// <summary>
        /// For each widget, a saved state is applied if one exists; otherwise its current state is
        /// recorded. Closed widgets go through SubControl_Close to get a header button, the others
        /// show or hide their content according to their state, and only after that is
        /// ChengeVisibility handled.
        /// </summary>
        private void ApplicationContent_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= ApplicationContent_Loaded;

            _main.ApplicationLoaded();

            foreach (var subControl in WidgetPlace.Children.Cast<SubControl>())
            {
                if (_subcontentVisualities.ContainsKey(Main.Current.ApplicationName + subControl.Title))
                {
                    subControl.ContentVisibility = _subcontentVisualities[Main.Current.ApplicationName + subControl.Title];
                }
                else
                {
                    _subcontentVisualities.Add(Main.Current.ApplicationName + subControl.Title, subControl.ContentVisibility);
                }

                if (subControl.ContentVisibility == SubControl.SubContentVisibility.Closed)
                {
                    SubControl_Close(subControl);
                }
                else
                {
                    subControl.SubContentPlace.Visibility = subControl.ContentVisibility == SubControl.SubContentVisibility.Expanded ? Visibility.Visible : Visibility.Collapsed;
                }

                subControl.ChengeVisibility += SubControl_ChengeVisibility;
            }

            var isCollapsed = _menuCollapsedSettings.ContainsKey(Main.Current.ApplicationName) ?
                        _menuCollapsedSettings[Main.Current.ApplicationName] :
                        false;

            // The saved collapsed flag is applied again here. Every later change is written to the
            // dictionary and to AtSetting.MenuCollapsed in the same joined "key=value;" format.
            if (_menuControl != null)
            {
                _menuControl.Collapsed = isCollapsed;
                _menuControl.MenuCollapsedChanged += new VoidEventHandler(delegate ()
                {
                    if (_menuCollapsedSettings.ContainsKey(Main.Current.ApplicationName))
                    {
                        _menuCollapsedSettings[Main.Current.ApplicationName] = _menuControl.Collapsed;
                    }
                    else
                    {
                        _menuCollapsedSettings.Add(Main.Current.ApplicationName, _menuControl.Collapsed);
                    }

                    AtSetting.Current.MenuCollapsed = string.Join(";", _menuCollapsedSettings.Select(sv => $"{sv.Key}={sv.Value};"));
                });
            }

            // A stored height of 0 or less means no height was saved, so the height set in XAML is
            // kept.
            if (Properties.Settings.Default.LogPlaceActualHeight > 0)
                LogRow.Height = new GridLength(Properties.Settings.Default.LogPlaceActualHeight);

            // Removing the handler before adding it keeps a single subscription, even if this code
            // runs more than once.
            LogPlace.SizeChanged -= LogGridSplitter_SizeChanged;
            LogPlace.SizeChanged += LogGridSplitter_SizeChanged;
        }

        /// <summary>
        /// Debounces resizing of the log pane. The first change unsubscribes, waits one second on a
        /// pool thread, then on the UI thread saves whatever height the pane has by then and
        /// subscribes again. Dragging from 150 to 300 within that second saves only 300, with a
        /// single write to settings.
        /// </summary>
        private void LogGridSplitter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A height equal to the saved one causes no save.
            if (Properties.Settings.Default.LogPlaceActualHeight == LogPlace.ActualHeight)
                return;

            LogPlace.SizeChanged -= LogGridSplitter_SizeChanged;
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                System.Threading.Thread.Sleep(1000);

                // Invoke blocks the pool thread until the save finishes on the UI thread, which is
                // the only thread where LogPlace may be read.
                Dispatcher.Invoke(new Action(() =>
                {
                    Properties.Settings.Default.LogPlaceActualHeight = LogPlace.ActualHeight;
                    Properties.Settings.Default.Save();

                    LogPlace.SizeChanged -= LogGridSplitter_SizeChanged;
                    LogPlace.SizeChanged += LogGridSplitter_SizeChanged;
                }));
            });
        }
    }
}
