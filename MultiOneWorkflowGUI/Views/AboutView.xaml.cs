using System.Windows;

namespace MultiOneWorkflowGUI.Views
{
    public partial class AboutView : Window
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutView"/> class.
        /// </summary>
        /// <param name="hideHardwareInformation">if set to <c>true</c> [hide hardware information].</param>
        public AboutView(bool hideHardwareInformation)
        {
            InitializeComponent();

            // Hide information, if hardware is not present
            if (hideHardwareInformation)
            {
                // Rows 2 and 3 hold the hardware details; a zero height collapses them without
                // removing their content, so the indices must match the row order in the XAML.
                applicationInformationGrid.RowDefinitions[2].Height = new GridLength(0);
                applicationInformationGrid.RowDefinitions[3].Height = new GridLength(0);
            }
        }
        #endregion

        #region Event Handlers

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window and nothing more; the result is not recorded.
            Close();
        }

        #endregion
    }
}
