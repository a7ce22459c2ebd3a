using MultiOneWorkflowGUI.ViewModels;
using System.Windows;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Contains base functions for all views to handle some common behavior.
    /// </summary>
    public class BaseView : Window
    {
        /// <summary>
        /// This event handler will be triggered by an event from the viewmodel and shows the message box
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        public void ShowMessageBox(object sender, MessageBoxEventArgs e)
        {
            // The WPF window is wrapped before being passed as owner so the message box opens
            // modal to this view.
            var result = ZentevikWidgets.ZentevikMessageBox.Show(new WindowWrapper(this), e.Message, e.Title, e.Buttons);
            // The result callback is optional; without it the user's choice is thrown away.
            if (e.HandleResultDelegate != null)
            {
                e.HandleResultDelegate(result);
            }
        }
    }
}
