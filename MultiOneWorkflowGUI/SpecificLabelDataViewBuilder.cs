using System.Windows.Input;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.Views;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

/// <summary>
/// Each SetViewModel call creates a new view. SetButton and GetView before the first SetViewModel
/// act on a null view.
/// </summary>
internal class SpecificLabelDataViewBuilder
{
    private SpecificLabelDataView _addSpecificLabelDataView;

    public void SetViewModel(ViewModel viewModel)
    {
        _addSpecificLabelDataView = new SpecificLabelDataView { DataContext = viewModel };
    }

    /// <summary>
    /// The button is made visible here; the view's default visibility for it is not relied on.
    /// </summary>
    public void SetButton(string text, ICommand command)
    {
        _addSpecificLabelDataView.btnRight.Content = text;
        _addSpecificLabelDataView.btnRight.Visibility = System.Windows.Visibility.Visible;
        _addSpecificLabelDataView.btnRight.Command = command;
    }

    public SpecificLabelDataView GetView()
    {
        return _addSpecificLabelDataView;
    }
}
