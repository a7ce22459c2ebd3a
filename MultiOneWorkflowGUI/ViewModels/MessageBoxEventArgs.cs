namespace MultiOneWorkflowGUI.ViewModels
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Carries what a view needs to show a message box and, optionally, a callback that receives
    /// the button the user pressed.
    /// </summary>
    public class MessageBoxEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxEventArgs"/> class.
        /// </summary>
        /// <param name="title">
        /// The messagebox title.
        /// </param>
        /// <param name="message">
        /// The messagebox message.
        /// </param>
        /// <param name="resultHandler">
        /// The delegate that should be run when a result is available.
        /// </param>
        /// <param name="buttons">
        /// The buttons to display on the messagebox.
        /// </param>
        public MessageBoxEventArgs(string title, string message, HandleResult resultHandler = null, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            this.Title = title;
            this.Message = message;
            // May be null, in which case there is no callback to run for the result.
            this.HandleResultDelegate = resultHandler;
            this.Buttons = buttons;
        }

        /// <summary>
        /// Gets the title of the messagebox.
        /// </summary>
        public string Title { get; }


        /// <summary>
        /// Gets the message to be displayed in the messagebox..
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the delegate to handle a result from the user.
        /// </summary>
        public HandleResult HandleResultDelegate { get; }


        /// <summary>
        /// Gets the buttons to display on the messagebox
        /// </summary>
        public MessageBoxButtons Buttons { get; }

        /// <summary>
        /// The delegate used to receive a result from the user.
        /// </summary>
        /// <param name="result">
        /// The result of the pressed button.
        /// </param>
        public delegate void HandleResult(DialogResult result);
    }
}
