/*
 * Code-behind for a user control whose layout and bindings come entirely from its XAML markup.
 */
#region using

using System.Windows.Controls;

#endregion

namespace MultiOneWorkflowGUI.Views.Preferences
{
    /// <summary>
    /// Interaction logic for BarcodeReadingPreferencesView.xaml
    /// </summary>
    public partial class BarcodeReadingPreferencesView : UserControl
    {
        public BarcodeReadingPreferencesView()
        {
            // Builds the element tree from the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
