using Microsoft.Win32;

namespace MultiOneWorkflowGUI.Services
{
    /// <summary>
    /// Provides access to the file system to select a file
    /// </summary>
    public class FileSelectionService : IFileSystemService
    {
        /// <summary>
        /// Locate a file and return the full path to it
        /// </summary>
        /// <param name="defaultPath">Search starts at this path</param>
        /// <param name="filter">Filter files by these extensions</param>
        /// <returns>Full path containing filename and extension or null in case of cancelation</returns>
        public string GetFileLocation(string defaultPath, string filter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // The caller's defaultPath is not used here; the initial directory is always set to an
            // empty string.
            openFileDialog.InitialDirectory = string.Empty;
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = filter;
            openFileDialog.FilterIndex = 0;

            bool? result = openFileDialog.ShowDialog();

            if (result.HasValue && result.Value == true)
            {
                // Multiselect is on, but only FileName, the first selected file, is returned.
                return openFileDialog.FileName;
            }

            // Returned when the dialog is cancelled or closed, since ShowDialog then gives false.
            return null;
        }
    }
}
