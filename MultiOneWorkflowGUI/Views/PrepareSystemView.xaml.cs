using System.Windows;
using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Interaction logic for PrepareSystemView.xaml
    /// </summary>
    public partial class PrepareSystemView : UserControl
    {
        /// <summary>
        /// Shows only the application name image and a logo; no behaviour is attached here.
        /// </summary>
        public PrepareSystemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing at present, so loading the control has no side effects.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
