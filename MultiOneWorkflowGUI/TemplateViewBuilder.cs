/*
 * Assembles a TemplateView one part at a time. SetViewModel creates a new view bound to the view
 * model and has to be called first, because every other setter writes to the view it created. The
 * other setters show and wire buttons, show the icon, fill the input field or recolour the status
 * text. GetView returns the view created last.
 */
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;


internal class TemplateViewBuilder
{
    private TemplateView _templateView;

    public void SetViewModel(ViewModel viewModel)
    {
        // Replaces any earlier view, so each build starts from a fresh view with its default
        // visibilities.
        _templateView = new TemplateView { DataContext = viewModel };
    }

    public void SetInputField(InputField inputField)
    {
        _templateView.LblInputField.Visibility = Visibility.Visible;
        _templateView.TbInputField.Visibility = Visibility.Visible;
        _templateView.TbInputField.HorizontalAlignment = HorizontalAlignment.Left;
        // The width follows the content and the field is aligned left, so the field does not stretch
        // across the page.
        _templateView.TbInputField.Width = double.NaN;
        // The field opens already holding the default value, which the user can then edit.
        _templateView.TbInputField.Text = inputField.DefaultValue;
        _templateView.LblInputField.Content = inputField.Label;
    }

    public void SetLeftButton(string text, ICommand command)
    {
        _templateView.BtnLeft.Content = text;
        _templateView.BtnLeft.Visibility = System.Windows.Visibility.Visible;
        _templateView.BtnLeft.Command = command;
    }

    public void SetRightButton(string text, ICommand command)
    {
        _templateView.BtnRight.Content = text;
        _templateView.BtnRight.Command = command;
        _templateView.BtnRight.Visibility = System.Windows.Visibility.Visible;
    }

    public void ShowIcon()
    {
        _templateView.ImgIcon.Visibility = System.Windows.Visibility.Visible;
    }

    public void ApplyStatusBrush()
    {
        // Looks up "ErrorBrush" in the application resources each time. WPF's FindResource throws
        // if that key is not defined.
        _templateView.TbStatus.Foreground = GetErrorForegroundColor();
    }

    public TemplateView GetView()
    {
        return _templateView;
    }

    private Brush GetErrorForegroundColor()
    {
        return (Brush)System.Windows.Application.Current.FindResource("ErrorBrush");
    }
}
