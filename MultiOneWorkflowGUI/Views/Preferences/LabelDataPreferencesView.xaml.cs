/*
 * Code-behind for the label data preferences control; its constructor only loads the XAML layout
 * through InitializeComponent.
 */
using System.Windows.Controls;
using MultiOneWorkflowGUI.ViewModels;

namespace MultiOneWorkflowGUI.Views.Preferences
{
    /// <summary>
    /// Interaction logic for LabelDataPreferencesView.xaml
    /// </summary>
    public partial class LabelDataPreferencesView : UserControl
    {
        public LabelDataPreferencesView()
        {
            InitializeComponent();
        }
    }
}
