#region using

using System.Windows.Controls;

#endregion

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    ///     Interaction logic for WizardPage.xaml
    /// </summary>
    public partial class WizardPage : UserControl
    {
        public WizardPage()
        {
            // Loads the XAML layout; named elements such as lblProgressCounter and activityScreen
            // exist only after this call.
            InitializeComponent();
        }
    }
}
