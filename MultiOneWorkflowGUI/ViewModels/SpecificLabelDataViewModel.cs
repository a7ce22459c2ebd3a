/*
 * Edits two label data values for the workflow. Value1 and Value2 read and write
 * SpecificLabelDataValue1 and SpecificLabelDataValue2 on the shared WorkflowStorage, so edits land
 * in storage at once with no local copy or change notification from this class. It is built with
 * no feedback, so no sound plays, and SetShellFlags runs only after the base constructor has
 * finished.
 */
namespace MultiOneWorkflowGUI.ViewModels
{
    using MultiOneWorkflowGUI.Services.Views;
    using WorkflowActivities.Storage;

    public partial class SpecificLabelDataViewModel : GenericViewModel
    {
        public SpecificLabelDataViewModel(WorkflowStorage storage)
            : base(
                storage: storage, 
                feedbackType: ViewFeedbackType.None, 
                statusText: string.Empty)
        {
            this.SetShellFlags();
        }

        public string Value1
        {
            get
            {
                return this.Storage.SpecificLabelDataValue1;
            }

            set
            {
                this.Storage.SpecificLabelDataValue1 = value;
            }
        }

        public string Value2
        {
            get
            {
                return this.Storage.SpecificLabelDataValue2;
            }

            set
            {
                this.Storage.SpecificLabelDataValue2 = value;
            }
        }
    }
}
