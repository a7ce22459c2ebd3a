using MultiOneWorkflowGUI.Services.Views;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// The shell's controls around a page, as the page's view model sets them, and the name of the
    /// view state it shows.
    /// </summary>
    public abstract partial class ViewModel
    {
        public Visibilities FileLocationVisibility { get; protected set; }

        public Visibilities CancelBatchVisibility { get; protected set; }

        public Visibilities FinishBatchVisibility { get; protected set; }

        /// <summary>
        /// Null for a view model that names no view state.
        /// </summary>
        public virtual string ViewStateName => null;
    }
}
