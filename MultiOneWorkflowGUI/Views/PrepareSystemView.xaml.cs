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
    }
}
