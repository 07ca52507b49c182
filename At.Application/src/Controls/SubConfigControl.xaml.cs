/*
 * Preferences panel with no resources of its own to release.
 */
namespace At.Application.Controls
{
    public partial class SubConfigControl
    {
        /// <summary>
        /// The localized title is looked up once, when the control is created.
        /// </summary>
        public override string Title { get; } = Core.Languages.LanguageManager.Current.GetString("Label_Preferences", false);

        public SubConfigControl()
        {
            InitializeComponent();
        }

        protected override void OnDispose()
        {
        }
    }
}
