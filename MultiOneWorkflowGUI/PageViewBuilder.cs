/*
 * Creates the three top-level pages (startup, system preparation and wizard), each as a new view
 * with a freshly built view model as its DataContext. All three view models share the one
 * WorkflowStorage given to the constructor. The scanning service goes only to the startup page,
 * and the page builder factory goes only to the wizard.
 */
using System.Windows.Controls;

using MultiOneWorkflowGUI.Services;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;

using WorkflowActivities.Storage;

internal class PageViewBuilder
{
	private readonly WorkflowStorage _storage;
	private readonly PageBuilderFactory _pageBuilderFactory;
	private readonly IScanningService _scanningService;

	internal PageViewBuilder(
		WorkflowStorage storage,
		PageBuilderFactory pageBuilderFactory,
		IScanningService scanningService
	)
	{
		_storage = storage;
		_pageBuilderFactory = pageBuilderFactory;
		_scanningService = scanningService;
	}

	/// <summary>
	/// The file system service is supplied on each call rather than held by the builder.
	/// </summary>
	internal UserControl CreateStartupPage(IFileSystemService fileSystemService)
	{
		var viewModel = new StartupPageViewModel(_storage, fileSystemService, _scanningService);
		var startupPage = new StartupPage
		{
			DataContext = viewModel
		};

		return startupPage;
	}

	internal UserControl CreatePrepareSystemPage()
	{
		var viewModel = new PrepareSystemViewModel(_storage);
		var prepareSystemView = new PrepareSystemView
		{
			DataContext = viewModel
		};

		return prepareSystemView;
	}

	internal UserControl CreateWizardPage()
	{
		var viewModel = new WizardPageViewModel(_storage, _pageBuilderFactory);
		var wizardPage = new WizardPage
		{
			DataContext = viewModel
		};

		return wizardPage;
	}
}
