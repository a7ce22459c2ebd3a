/*
 * Preferences window code-behind that just loads its markup-defined layout and adds no behavior
 * beyond its base view.
 */
using MultiOneWorkflowGUI.Views.Preferences;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Interaction logic for PreferencesView.xaml
    /// </summary>
    public partial class PreferencesView : BaseView
    {
        public PreferencesView()
        {
            InitializeComponent();
        }
    }
}
