using System.Windows;

namespace MultiOneWorkflowGUI.Views
{
    public partial class ErrorDialogView : Window
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorDialogView"/> class.
        /// </summary>
        public ErrorDialogView()
        {
            // Only loads the XAML; no handlers are wired in code-behind here.
            InitializeComponent();
        }

        #endregion
    }
}
