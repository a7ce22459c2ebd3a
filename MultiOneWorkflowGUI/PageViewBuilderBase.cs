/*
 * Serves as the base of the page builders. Each subclass supplies its page content and answers
 * which batch-level controls are visible, and the base holds the shared storage and two view
 * builders. The Build helpers all start with SetViewModel, which creates a new view bound to the
 * view model, and only then add buttons, icon, input field or error colour to that view. That
 * order is required, because the later setters act on the view created by SetViewModel. Each
 * helper returns its own view, and building the next view leaves it untouched.
 */
using System;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System.Windows;
using System.Windows.Input;
using CommLayerInterface;
using WorkflowStrings = Languages.Resources.WorkflowStrings;
using Languages;
using WorkflowActivities.Storage;

internal abstract partial class PageViewBuilderBase
{
    /// <summary>
    /// Reused by every template helper. Each helper replaces the view this builder holds, so a
    /// TemplateView already returned is not changed by a later build.
    /// </summary>
    private readonly TemplateViewBuilder _templateBuilder;
    private readonly SpecificLabelDataViewBuilder _specificLabelDataViewBuilder;
    private readonly WorkflowActivities.Storage.WorkflowStorage _storage;

    #region Properties

    /// <summary>
    /// Each subclass must decide these three flags; the remaining visibility flags have defaults
    /// below.
    /// </summary>
    internal abstract bool CancelBatchVisible { get; }

    internal abstract bool FinishBatchVisible { get; }

    internal abstract bool FileLocationVisible { get; }

    /// <summary>
    /// Shown only when a scheduler file location is set and the communication type is DALI, the
    /// interface scheduler files run over. An empty or null location hides it whatever the type.
    /// </summary>
    internal virtual bool SchedulerFileLocationVisible
    {
        get
        {
            return !String.IsNullOrEmpty(Storage.SchedulerFileLocation) && Storage.CommunicationType == CommType.Dali;
        }
    }

    /// <summary>
    /// Hidden by default. A subclass shows it by overriding; the system error page, for example,
    /// returns true.
    /// </summary>
    internal virtual bool FeaturesWrittenVisible
    {
        get
        {
            return false;
        }
    }

    internal virtual bool ProgressVisible
    {
        get
        {
            return false;
        }
    }

    protected WorkflowActivities.Storage.WorkflowStorage Storage
    {
        get
        {
            return _storage;
        }
    }

    #endregion

    #region Screen methods

    /// <summary>
    /// The barest view: the view model only, with no button, icon or error colour, as used while
    /// feature data is being written.
    /// </summary>
    protected TemplateView BuildView(ViewModel viewModel)
    {
        _templateBuilder.SetViewModel(viewModel);
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// In Optional selection mode the open button is hidden and the barcode scanner shown; any
    /// other mode shows the button and hides the scanner. The open command stays bound either way.
    /// Visibility.Hidden keeps the button's layout space, so the page does not shift between modes.
    /// </summary>
    protected TemplateView BuildViewWithOpen(ViewModel viewModel, ICommand openCommand)
    {
        TemplateView view;
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.StartupPage_OpenFile_Shortcut, openCommand);
        view = _templateBuilder.GetView();
        if (Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.Optional)
        {
            view.BtnRight.Visibility = Visibility.Hidden;
            view.BarcodeScanner.Visibility = Visibility.Visible;
        }
        else
        {
            view.BtnRight.Visibility = Visibility.Visible;
            view.BarcodeScanner.Visibility = Visibility.Hidden;
        }

        return view;
    }

    /// <summary>
    /// Retry goes on the right button, with the status text in the error brush and the icon shown.
    /// </summary>
    protected TemplateView BuildViewWithRetry(ViewModel viewModel, ICommand retryCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ApplyStatusBrush();
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Retry_Shortcut, retryCommand);
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    protected TemplateView BuildViewWithSkip(ViewModel viewModel, ICommand skipCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ApplyStatusBrush();
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Skip_Shortcut, skipCommand);
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// The only helper that fills both buttons: Retry on the left and Skip on the right, with the
    /// error colour and icon as in the single-button helpers.
    /// </summary>
    protected TemplateView BuildViewWithRetryAndSkip(ViewModel viewModel, ICommand retryCommand, ICommand skipCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ApplyStatusBrush();
        _templateBuilder.SetLeftButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Retry_Shortcut, retryCommand);
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Skip_Shortcut, skipCommand);
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    protected TemplateView BuildViewWithExit(ViewModel viewModel, ICommand exitCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ApplyStatusBrush();
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Exit_Shortcut, exitCommand);
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    protected TemplateView BuildStatusView(ViewModel viewModel)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ApplyStatusBrush();
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// The caller supplies the button text. The error brush is applied only when error is true, and
    /// no icon is shown in either case.
    /// </summary>
    protected TemplateView BuildErrorButtonView(ViewModel viewModel, string buttonText, ICommand buttonCommand, bool error)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.SetRightButton(buttonText, buttonCommand);
        if (error)
            _templateBuilder.ApplyStatusBrush();
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// The input field's label and default text are copied into the view, and OK goes on the right
    /// button.
    /// </summary>
    protected TemplateView BuildInputFieldView(ViewModel viewModel, InputField inputField, ICommand okCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.SetInputField(inputField);
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_OK_Shortcut, okCommand);
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// The text shown comes from the view model's binding.
    /// </summary>
    protected TemplateView BuildLabelView(ViewModel viewModel)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// The text comes from the view model's binding; only the OK button and icon are added.
    /// </summary>
    protected TemplateView BuildLabelWithOkView(ViewModel viewModel, ICommand okCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_OK_Shortcut, okCommand);
        _templateBuilder.ShowIcon();
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// Unlike the retry, skip and exit helpers, this applies the error brush but does not show the
    /// icon.
    /// </summary>
    protected TemplateView BuildLabelWithProceedView(ViewModel viewModel, ICommand proceedCommand)
    {
        _templateBuilder.SetViewModel(viewModel);
        _templateBuilder.ApplyStatusBrush();
        _templateBuilder.SetRightButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_Proceed_Shortcut, proceedCommand);
        return _templateBuilder.GetView();
    }

    /// <summary>
    /// Uses the separate label-data builder, which offers only one button, here OK.
    /// </summary>
    protected SpecificLabelDataView BuildSpecificLabelDataView(ViewModel viewModel, ICommand okCommand)
    {
        _specificLabelDataViewBuilder.SetViewModel(viewModel);
        _specificLabelDataViewBuilder.SetButton(Languages.Resources.WorkflowStrings.WizardPageBaseView_OK_Shortcut, okCommand);

        return _specificLabelDataViewBuilder.GetView();
    }

    #endregion
}
