/*
 * Returns a new TemplateView each time and sets no view model on it. File location is the only
 * batch control it shows.
 */
using WorkflowActivities.Storage;
using MultiOneWorkflowGUI.Views;

class TemplateStep : PageViewBuilderBase
{
    public TemplateStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            return new TemplateView();
        }
    }

    internal override bool CancelBatchVisible
    {
        get
        {
            return false;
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
            return false;
        }
    }
}
