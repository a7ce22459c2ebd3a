using System.Windows;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Views
{
    public partial class ActivationDebugView : Window
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationDebugView"/> class.
        /// </summary>
        public ActivationDebugView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Both buttons in the XAML share this handler, so either one just closes the dialog.
        /// </summary>
        private void IgnoreButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing else runs before closing, so the privileges checkbox has no effect through
            // this handler.
            Close();

        }

        #endregion
    }
}
