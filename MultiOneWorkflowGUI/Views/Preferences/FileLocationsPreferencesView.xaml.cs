/*
 * Code-behind for the file locations preferences control; its constructor only loads the XAML
 * layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views.Preferences
{
    /// <summary>
    /// Interaction logic for FileLocationsPreferencesView.xaml
    /// </summary>
    public partial class FileLocationsPreferencesView : UserControl
    {
        public FileLocationsPreferencesView()
        {
            InitializeComponent();
        }
    }
}
