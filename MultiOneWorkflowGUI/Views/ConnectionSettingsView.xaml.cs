namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Interaction logic for ConnectionSettingsView.xaml
    /// </summary>
    public partial class ConnectionSettingsView : BaseView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ConnectionSettingsView class.
        /// </summary>
        public ConnectionSettingsView()
        {
            // Only loads the XAML; this view has no code-behind logic of its own.
            InitializeComponent();
        }
        #endregion
    }
}
