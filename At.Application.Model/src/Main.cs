/*
 * Base class that a module derives from so the desktop shell can host it. Construction records the
 * instance as Current. The host then calls GetApplicationContent, which loads resources once,
 * builds view, toolbar and menu through the abstract hooks and moves State to Initialized.
 * ApplicationLoaded follows, running the module's load hook and moving State to Ready. The module
 * talks back to the host through the On* raisers for tokens, side panels and dialogs. Dispose runs
 * the cleanup hooks, reports Quit, disposes both senders and detaches the host's handlers.
 */
using At.Application.Model.Controls;
using At.Application.Model.Logs;
using At.Application.Model.Themes;
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Windows.Controls;

namespace At.Application.Model
{
    public abstract class Main : IDisposable, INotifyPropertyChanged
    {
        #region Constants

        public const string Version = "1.0.3.1";

        #endregion

        #region Property

        /// <summary>
        /// 实际上并没有检测到网络互联互通状态，只是检测到本机网卡是否在工作。
        /// 网卡有问题（网线未接、拔掉等）的情况下会返回False。
        /// </summary>
        public static bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

        /// <summary>
        /// Every constructor overwrites this, so it holds the most recently constructed module;
        /// nothing in this class resets it.
        /// </summary>
        public static Main Current { get; private set; }

        public DialogSender DialogSender { get; } = new DialogSender();

        public ApplicationCoreStates State
        {
            get { return _state; }
            // Setting an equal value raises nothing. Otherwise StateChanging gets the old and new
            // values before the field changes, then StateChanged gets the new one. For example,
            // going from Initialized to Ready raises Changing(Initialized, Ready) and then
            // Changed(Ready).
            protected set
            {
                if (_state != value)
                {
                    OnStateChanging(_state, value);
                    _state = value;
                    OnStateChanged(_state);
                }
            }
        }

        public string ApplicationSemanticVersion
        {
            get;
            set;
        }

        public string ApplicatioContentPath
        {
            get;
            set;
        }

        public ApplicationInfo ApplicationInfo
        {
            get;
            private set;
        }

        public LogerSender LogerSender { get; } = new LogerSender();

        public bool IsDisposed { get; private set; }

        public abstract string ApplicationName { get; }

        public abstract string ApplicationDescription { get; }

        public abstract Guid ApplicationGuid { get; }

        public abstract bool RequiresLogin { get; }

        public abstract IDefinitionExternalLog[] ExternalLogsByUserLogin { get; }

        public abstract string[] CultureInfoNames { get; }

        public abstract ThemesTypes[] ThemesTypes { get; }

        #endregion

        #region Field
        private ApplicationCoreStates _state;
        /// <summary>
        /// Set only after OnSetResources returns, so a throwing load is retried on the next content
        /// request.
        /// </summary>
        private bool _resourcesLoaded;
        #endregion

        #region Event
        public event StateChangingEventHandler StateChanging;
        public event StateChangedEventHandler StateChanged;
        public event SendTokenEventHandler SendToken;
        public event ShowSubContentEventHandler ShowSubContent;
        public event ShowDialogContentEventHandler ShowDialogContent;
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Method

        /// <summary>
        /// The module's load hook finishes before Ready is raised, so StateChanged handlers see a
        /// fully loaded module.
        /// </summary>
        public void ApplicationLoaded()
        {
            OnApplicationLoaded();
            State = ApplicationCoreStates.Ready;
        }

        /// <summary>
        /// Each call asks the hooks for fresh controls and a fresh menu, but resources load only on
        /// the first call. State becomes Initialized only after all three hooks return; if one
        /// throws, the state is left as it was.
        /// </summary>
        public ApplicationContent GetApplicationContent()
        {
            if (!_resourcesLoaded)
            {
                OnSetResources();
                _resourcesLoaded = true;
            }

            var content = new ApplicationContent();
            content.Content = OnGetContent();
            content.ToolBarInfo = OnGetToolBarInfo();
            content.MenuModel = OnGetMenuModel();
            State = ApplicationCoreStates.Initialized;

            return content;
        }

        /// <summary>
        /// By default closing is accepted at once by calling back with true. Overrides may answer
        /// later or pass false. A null callback is skipped.
        /// </summary>
        public virtual void ClosingRequest(Action<bool> closingCollback)
        {
            if (null != closingCollback)
            {
                closingCollback(true);
            }
        }

        public virtual void OnSendToken(object sender, string token, string assemblyname)
        {
            SendToken?.Invoke(sender, token,assemblyname);
        }

        public virtual void OnShowSubContent(object sender, SubContent conten,bool isExpand)
        {
            ShowSubContent?.Invoke(sender, conten, isExpand);
        }

        /// <summary>
        /// Same as the three-argument overload, with isExpand always false.
        /// </summary>
        public virtual void OnShowSubContent(object sender, SubContent conten)
        {
            ShowSubContent?.Invoke(sender, conten, false);
        }

        public virtual void OnShowDialogContent(object sender, DialogContent conten)
        {
            ShowDialogContent?.Invoke(sender, conten);
        }

        /// <summary>
        /// Returns null unless a module overrides it.
        /// </summary>
        public virtual UiBottomElementProvider GetBootomProvider()
        {
            return null;
        }

        public abstract void OnSetResources();

        public abstract void OnClearResources();

        public abstract void SetToken(string token);

        protected virtual void OnStateChanging(ApplicationCoreStates oldstate, ApplicationCoreStates newstate)
        {
            StateChanging?.Invoke(oldstate, newstate);
        }

        protected virtual void OnStateChanged(ApplicationCoreStates state)
        {
            StateChanged?.Invoke(state);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// A null info throws before Current is touched, so Current only ever refers to a module
        /// that has info.
        /// </summary>
        protected Main(ApplicationInfo applicationInfo)
        {
            if (applicationInfo == null)
            {
                throw new ArgumentNullException("applicationInfo");
            }

            ApplicationInfo = applicationInfo;

            Current = this;
        }

        protected abstract void OnApplicationLoaded();

        protected abstract UserControl OnGetContent();

        protected abstract UserControl OnGetToolBarInfo();

        protected abstract MenuModel OnGetMenuModel();


        /// <summary>
        /// Repeated calls return early through IsDisposed. The module's cleanup hooks run before
        /// IsDisposed is set and before Quit is reported. Setting State to Quit raises
        /// StateChanging and StateChanged while subscribers are still attached.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            OnClearResources();
            OnDispose();
            IsDisposed = true;
            State = ApplicationCoreStates.Quit;

            LogerSender?.Dispose();
            DialogSender?.Dispose();

            // Cleared only after the Quit notification, so the host still receives it; the module
            // then holds no references to these handlers.
            StateChanging = null;
            StateChanged = null;
            PropertyChanged = null;
            SendToken = null;
            ShowSubContent = null;
            ShowDialogContent = null;

            ApplicationInfo = null;
        }

        protected abstract void OnDispose();
    }
}
