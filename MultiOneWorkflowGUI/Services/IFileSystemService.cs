namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// Lets the user pick a file.
    /// </summary>
    public interface IFileSystemService
    {
        /// <summary>
        /// The full path of the file the user picked, or null when the user cancelled.
        /// </summary>
        string GetFileLocation(string defaultPath, string filter);
    }
}
