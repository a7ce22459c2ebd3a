/*
 * Code-behind for the general preferences control; its constructor only loads the XAML layout
 * through InitializeComponent.
 */
using System.Windows.Controls;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Views.Preferences
{
    /// <summary>
    /// Interaction logic for GeneralPreferencesView.xaml
    /// </summary>
    public partial class GeneralPreferencesView : UserControl
    {
        public GeneralPreferencesView()
        {
            InitializeComponent();
        }
    }
}
