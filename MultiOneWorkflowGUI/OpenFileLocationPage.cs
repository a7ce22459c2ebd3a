/*
 * Shows the page where the user picks a file to open. Each view is backed by a view model built
 * from storage plus the file system and scanning services, and is wired to that view model's
 * ShowOpenFileCommand.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

internal class OpenFileLocationPage : PageViewBuilderBase
{
	/// <summary>
	/// Both services are held only so they can be handed to each new GenericViewModel that PageView
	/// creates.
	/// </summary>
	private readonly IFileSystemService _fileSystemService;
	private readonly IScanningService _scanningService;

	public OpenFileLocationPage(
		WorkflowStorage storage,
		IFileSystemService fileSystemService,
		IScanningService scanningService
	) : base(storage)
	{
		_fileSystemService = fileSystemService;
		_scanningService = scanningService;

		// Constructing the page clears both stored file locations in the shared storage, so any
		// earlier selection is discarded before a new one is made.
		storage.FileLocation = String.Empty;
		storage.SingleShotSchedulerFileLocation = String.Empty;
	}

	internal override UserControl PageView
	{
		get
		{
			var viewModel = new GenericViewModel(
				Storage,
				_fileSystemService,
				_scanningService
			);

			return BuildViewWithOpen(viewModel, viewModel.ShowOpenFileCommand);
		}
	}

	internal override bool CancelBatchVisible => false;

	internal override bool FileLocationVisible => true;

	internal override bool FinishBatchVisible => true;
}
