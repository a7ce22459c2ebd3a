using System.Windows;

namespace MultiOneWorkflowGUI.Views
{
    public partial class ActivationView : BaseView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationView"/> class.
        /// </summary>
        public ActivationView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handler

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window and sets no DialogResult.
            Close();
        }
        #endregion
    }
}
