/*
 * Code-behind for a XAML-defined window whose only behaviour is closing itself when its button
 * handler runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Interaction logic for ThirdPartyComponentsView.xaml
    /// </summary>
    public partial class ThirdPartyComponentsView : Window
    {
        public ThirdPartyComponentsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the window; when it was opened with ShowDialog, that call returns here.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
