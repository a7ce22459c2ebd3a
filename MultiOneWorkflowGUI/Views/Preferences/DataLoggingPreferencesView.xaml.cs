/*
 * Code-behind for the data logging preferences control; its constructor only loads the XAML layout
 * through InitializeComponent.
 */
using System.Windows.Controls;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Views.Preferences
{
    /// <summary>
    /// Interaction logic for DataLoggingPreferencesView.xaml
    /// </summary>
    public partial class DataLoggingPreferencesView : UserControl
    {
        public DataLoggingPreferencesView()
        {
            InitializeComponent();
        }
    }
}
