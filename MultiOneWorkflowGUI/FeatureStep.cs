using System.Linq;
using System.Windows;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using WorkflowActivities.Storage;

/// <summary>
/// Shown when the feature file has been received: lists the features it holds.
/// </summary>
class FeatureStep : PageViewBuilderBase
{
    public FeatureStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            // Each feature by its id and extension, joined as on the information bar; none while
            // no file has been read.
            string features = Storage.FeatureConfigFileData == null
                ? string.Empty
                : string.Join(" | ", Storage.FeatureConfigFileData.Features.Select(x => x.FeatureId + x.FeatureIdExtension).ToArray());
            GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Info, features, Visibility.Visible);

            return BuildView(viewModel);
        }
    }

    internal override bool CancelBatchVisible
    {
        get
        {
            return true;
        }
    }

    internal override bool FileLocationVisible
    {
        get
        {
            return true;
        }
    }

    internal override bool FinishBatchVisible
    {
        get
        {
            return true;
        }
    }
}
