using System.Windows.Controls;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// The page that asks for the two values of the label's specific data, with the OK button
    /// SpecificLabelDataViewBuilder sets.
    /// </summary>
    public partial class SpecificLabelDataView : UserControl
    {
        public SpecificLabelDataView()
        {
            InitializeComponent();
        }
    }
}
