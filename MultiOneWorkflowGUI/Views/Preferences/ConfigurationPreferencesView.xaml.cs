/*
 * Code-behind for a user control defined in XAML, adding nothing beyond construction.
 */
#region using

using System.Windows;
using System.Windows.Controls;

#endregion

namespace MultiOneWorkflowGUI.Views.Preferences
{
    /// <summary>
    /// Interaction logic for ConfigurationPreferencesView.xaml
    /// </summary>
    public partial class ConfigurationPreferencesView : UserControl
    {
        public ConfigurationPreferencesView()
        {
            // Loads the XAML content; must run first in the constructor before any named element
            // is used.
            InitializeComponent();
        }
    }
}
