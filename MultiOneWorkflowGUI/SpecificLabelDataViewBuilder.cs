/*
 * Builds the specific-label-data view. SetViewModel creates a new view bound to the view model.
 * SetButton must come after it, because it shows and wires that view's right button. GetView
 * returns the view created last.
 */
using System.Windows.Input;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.Views;
using MultiOneWorkflowGUI.ViewModels;
using System.Windows.Controls;

internal class SpecificLabelDataViewBuilder
{
    private SpecificLabelDataView _specificLabelDataView;

    public void SetViewModel(ViewModel viewModel)
    {
        _specificLabelDataView = new SpecificLabelDataView { DataContext = viewModel };
    }

    public void SetButton(string text, ICommand command)
    {
        _specificLabelDataView.btnRight.Content = text;
        _specificLabelDataView.btnRight.Visibility = System.Windows.Visibility.Visible;
        _specificLabelDataView.btnRight.Command = command;
    }

    public SpecificLabelDataView GetView()
    {
        return _specificLabelDataView;
    }
}
