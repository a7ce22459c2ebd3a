using System;
using System.IO;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using MultiOneWorkflowGUI.Factories;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Services;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The desktop program from where App.OnStartup goes on after its licence check, with the
    /// classes App creates: the storage from WorkflowStorageFactory with the saved preferences
    /// (WorkflowSettingsStore), the engine from the desktop program's WorkflowExecutorFactory.GetExecutor(storage,
    /// true), and PageBuilderFactory naming the page each step shows. The test plays the user: it
    /// opens the feature file as the start page does (StorageFileSelector) and answers each page
    /// as its view model does.
    /// </summary>
    internal class Station : IFileSystemService
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private readonly PageBuilderFactory _pages;
        private Executor _executor;
        private string _file;

        /// <summary>
        /// The program's process has an entry assembly, which names its preferences' folder; the
        /// tests' domain gets one by running a program that does nothing in it.
        /// </summary>
        static Station()
        {
            AppDomain.CurrentDomain.ExecuteAssembly(DesktopLogicTests.EmitProgram(Path.GetTempPath()));
        }

        public Station(WorkflowSettings preferences)
        {
            WorkflowSettingsStore.Current = preferences;
            Storage = new WorkflowStorageFactory().GetWorkflowStorage();
            WorkflowSettingsStore.ApplyTo(Storage);
            _pages = new PageBuilderFactory(Storage, this, null);
        }

        public WorkflowStorage Storage { get; }

        public ExecutionDone Reason { get; private set; }

        public string Trace => _executor.ActivityTrace;

        public void Start()
        {
            _executor = new WorkflowExecutorFactory().GetExecutor(Storage, true);
            _executor.Done += (sender, e) => { Reason = e.ExectionDoneReason; _done.Set(); };
            _executor.Start();
        }

        /// <summary>
        /// The file dialog the start page's open-file command shows: the user picks the file.
        /// </summary>
        public string GetFileLocation(string defaultPath, string filter) => _file;

        public void Open(string file)
        {
            _file = file;
            Answer(Step.StartPage, null, null, storage => new StorageFileSelector().SelectFileLocation(storage, this));
        }

        /// <summary>
        /// Waits until the workflow waits on the step's page, then answers as the page does: with
        /// its input and the user's choice.
        /// </summary>
        public void Answer(Step step, string page, UserAction? action, Action<WorkflowStorage> pageInput = null)
        {
            WaitFor(step, page, true);
            var until = DateTime.Now.AddSeconds(20);
            pageInput?.Invoke(Storage);
            Storage.UserAction = action ?? Storage.UserAction;
            while (Storage.CurrentStep == step && Storage.UserAction != UserAction.None && DateTime.Now < until)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Waits until the workflow shows the step (and waits for the user on it, when asked), and
        /// checks the page PageBuilderFactory builds for it (the start page is MainViewModel's).
        /// </summary>
        public void WaitFor(Step step, string page, bool waitingForUser = false)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (Storage.CurrentStep != step || (waitingForUser && Storage.UserAction != UserAction.None))
            {
                Assert.True(DateTime.Now < until, "the workflow did not reach " + step + " but stays at " + Storage.CurrentStep);
                Thread.Sleep(10);
            }

            Assert.Equal(page ?? "TemplateStep", _pages.CreatePage(step, Storage.GuiMessage).GetType().Name);
        }

        public void Shutdown()
        {
            _executor.Shutdown();
            Assert.True(_done.WaitOne(20000), "the workflow did not end at " + Storage.CurrentStep);
        }
    }
}
