using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// The page of a workflow step: the status text of its view model with an optional icon, an
    /// optional input field (the batch size), up to two buttons and the barcode scanner image.
    /// TemplateViewBuilder shows the parts a step uses; all start hidden.
    /// </summary>
    public partial class TemplateView : UserControl
    {
        public TemplateView()
        {
            InitializeComponent();
        }
    }
}
