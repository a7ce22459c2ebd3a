/*
 * Startup page control whose Loaded handler puts keyboard focus on the open-file button defined in
 * its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views
{
    public partial class StartupPage : UserControl
    {
        public StartupPage()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            OpenFileButton.Focus();
        }
    }
}
