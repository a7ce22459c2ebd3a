using ActivitiesInterface;
using CommLayerInterface;
using FeaturesHandler;
using FeaturesHandler.Activity;
using Languages;
using MultiOneWorkflowGUI.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utility;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using WpfUtility.Commands;

/// <summary>
/// The view model associated with the multi one workflow.
/// </summary>
internal class WizardPageViewModel : ViewModel
{
    /// <summary>
    /// Whether the feature step is visible.
    /// </summary>
    private bool featureStepVisible;

    /// <summary>
    /// Initializes a new instance of the <see cref="WizardPageViewModel"/> class.
    /// </summary>
    /// <param name="storage">
    /// The workflow storage.
    /// </param>
    /// <param name="pageBuilderFactory">
    /// The factory in charge of appearance on the GUI.
    /// </param>
    internal WizardPageViewModel(WorkflowStorage storage, PageBuilderFactory pageBuilderFactory) : base(storage)
    {
        // The factory decides the page layout for the current step; the flags below are copied
        // once, so this view model reflects one step and is rebuilt for the next.
        PageViewBuilderBase pageBuilder = pageBuilderFactory.CreatePage(
            this.Storage.CurrentStep,
            this.Storage.GuiMessage);

        this.CurrentActivityUserControl = pageBuilder.ActivityImage;
        this.CancelBatchVisible = pageBuilder.CancelBatchVisible;
        this.FinishBatchVisible = pageBuilder.FinishBatchVisible;
        this.FileLocationVisible = pageBuilder.FileLocationVisible;
        this.SchedulerFileLocationVisible = pageBuilder.SchedulerFileLocationVisible;
        this.FeatureStepVisible = pageBuilder.ProgressVisible;
        // Batch configuring is shown only in the batch-size configuration mode.
        this.BatchConfiguring = storage.ConfigurationMode == DeviceConfigurationMode.Batch;
        // Device info is shown only for an encrypted file that carries device info, and not on the
        // no-file, invalid-file or already-written steps.
        this.DeviceInfoInFile = !(!storage.DeviceInfoInFile
            || this.Storage.CurrentStep == Step.DisplayNoValidFileLocationSelected
            || this.Storage.CurrentStep == Step.DisplayNoFileLocationSelected
            || (this.Storage.ConfigurationType != DeviceConfigurationType.Encrypted)
            || this.Storage.CurrentStep == Step.DisplayFeaturesAlreadyWritten);
        // Written features are hidden for fixed scheduler files and on the same error steps, and
        // also when disabled in storage or by the page.
        this.FeaturesWrittenVisible = !(!storage.DisplayFeatures || !pageBuilder.FeaturesWrittenVisible 
            || (this.Storage.ConfigurationType == DeviceConfigurationType.Fixed)
            || this.Storage.CurrentStep == Step.DisplayNoValidFileLocationSelected 
            || this.Storage.CurrentStep == Step.DisplayNoFileLocationSelected
            || this.Storage.CurrentStep == Step.DisplayFeaturesAlreadyWritten);
    }

    /// <summary>
    /// Gets the GUI for the current activity.
    /// </summary>
    public UserControl CurrentActivityUserControl { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the cancel button is visible.
    /// </summary>
    public bool CancelBatchVisible { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the finish batch button is visible.
    /// </summary>
    public bool FinishBatchVisible { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the file location is visible.
    /// </summary>
    public bool FileLocationVisible { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the scheduler file location is visible.
    /// </summary>
    public bool SchedulerFileLocationVisible { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the batch progress is visible.
    /// </summary>
    public bool FeatureStepVisible
    {
        get
        {
            return this.featureStepVisible;
        }
        private set
        {
            this.featureStepVisible = value;
        }
    }

    /// <summary>
    /// Gets a value indicating whether batch configuring is shown.
    /// </summary>
    public bool BatchConfiguring { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the device info from the file is shown.
    /// </summary>
    public bool DeviceInfoInFile { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the written features are visible.
    /// </summary>
    public bool FeaturesWrittenVisible { get; private set; }

    /// <summary>
    /// Gets the ids of the written features.
    /// </summary>
    public string FeaturesWritten
    {
        get
        {
            if (this.Storage.FeatureConfigFileData != null)
            {
                // Feature ids are joined with " | ", for example "A | B"; no features give an empty
                // string.
                return string.Join(" | ", this.Storage.FeatureConfigFileData.Features.Select(x =>
                    x.FeatureId).ToArray());
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Gets the displayable device info.
    /// </summary>
    public string DeviceInfoDisplayableName
    {
        get
        {
            if (this.Storage.FeatureConfigFileData != null)
            {
                return string.Format(
                    "\"DeviceInfo: DeviceName:{0} | DeviceVersion:{1}\"",
                    this.Storage.FeatureConfigFileData.DeviceInfo.DeviceName,
                    this.Storage.FeatureConfigFileData.DeviceInfo.DeviceVersion);
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Gets the progress counter for batch configurations.
    /// </summary>
    public string ProgressCounter
    {
        get
        {
            if (this.FeatureStepVisible)
            {
                // For example, progress 3 with batch size 10 reads "(3 of 10)".
                return string.Format("({0} of {1})", this.Storage.BatchProgress, this.Storage.BatchSize);
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Gets the file location.
    /// </summary>
    public string FileLocation =>
        this.Storage.ConfigurationType == DeviceConfigurationType.Fixed ? 
            this.Storage.SingleShotSchedulerFileLocation : this.Storage.FileLocation;

    /// <summary>
    /// Gets the scheduler file location.
    /// </summary>
    public string SchedulerFileLocation => this.Storage.SchedulerFileLocation;

    /// <summary>
    /// Gets the command that should be executed when the cancel button has been clicked.
    /// </summary>
    public ICommand CancelCommand => new RelayCommand(o => this.Cancel());

    /// <summary>
    /// Gets the command that should be executed when the finish batch button has been clicked.
    /// </summary>
    public ICommand FinishBatchCommand => new RelayCommand(o => this.FinishBatchAndRestart());

    /// <summary>
    /// Finishes the batch and restarts the workflow on another thread.
    /// </summary>
    private void FinishBatchAndRestart() => Utility.Threading.ThreadedExecution(this.ThreadedFinishBatchAndRestart, "DisplayCurrentActivityWindow");

    /// <summary>
    /// Sets user action to exit the workflow through cancel.
    /// </summary>
    private void Cancel() => Utility.Threading.ThreadedExecution(this.ThreadedCancel, "CancelWorkflowManually");

    /// <summary>
    /// Resets the batch settings.
    /// </summary>
    private void FinishBatch()
    {
        // A batch size of 1 with progress 0 returns to single-device state for the next run.
        Storage.BatchProgress = 0;
        Storage.BatchSize = 1;
        Storage.DataLoggingBatchFileName = string.Empty;
        Storage.FeaturesWrittenToDevice = new List<IFeatureInfo>();
        Storage.SpecificLabelDataValue1 = string.Empty;
        Storage.SpecificLabelDataValue2 = string.Empty;
    }

    /// <summary>
    /// Resets the batch settings and sets the user action to start.
    /// </summary>
    private void ThreadedFinishBatchAndRestart()
    {
        this.FinishBatch();

        // UserAction is set last so the workflow sees a start only after the batch state has been
        // reset.
        this.Storage.UserAction = UserAction.Start;
    }

    /// <summary>
    /// Sets user action to exit the workflow through cancel.
    /// </summary>
    private void ThreadedCancel()
    {            
        this.FinishBatch();

        // Marks the cancel before Exit so the workflow sees it when it reacts to the exit action.
        this.Storage.FirstTimeOrBatchCanceled = true;

        this.Storage.UserAction = UserAction.Exit;
    }
}
