using System;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using StateMachineHandler;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Xunit;
using GuiSelector = StateMachineHandler.WorkflowGuiStateMachineFactories.WorkflowStateMachineFactory;

namespace Tests.Gui
{
    /// <summary>
    /// Runs a desktop-program workflow as 012's WorkflowExecutorFactory builds it (through the GUI
    /// selector, on a storage with WorkflowStorageFactory's starting values) and plays the part of
    /// the program's pages: it waits for a step and answers on the storage as their view models do.
    /// </summary>
    internal class Station
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private Executor _executor;

        public Station(CommType commType, DeviceConfigurationMode mode)
        {
            Storage = new WorkflowStorage
            {
                BatchSize = 0,
                CommunicationType = commType,
                ConfigurationMode = mode,
                WorkflowConfiguration = new WorkflowConfiguration { MultipleDeviceConfiguring = true, IdentifyAlways = true, WriteAndVerify = true, CommissionAll = true },
                LastExitCode = ExitCode.Ok,
                DeviceConnected = true,
            };
        }

        public WorkflowStorage Storage { get; }

        public ExecutionDone Reason { get; private set; }

        public string Trace => _executor.ActivityTrace;

        public void Start(ExecutionDone executionDone = ExecutionDone.SingleShotNoExit)
        {
            var factory = new GuiSelector(Storage.CommunicationType, executionDone, Storage.ConfigurationMode);
            var machine = factory.GetStateMachine(Storage, true, true);
            factory.ModifyStateMachine(machine, Storage, true);
            Storage.ApplicationProfile = WorkflowProfile.AutoDetect;
            _executor = new WorkflowExecutor(machine);
            _executor.Done += (sender, e) => { Reason = e.ExectionDoneReason; _done.Set(); };
            _executor.Start();
        }

        /// <summary>
        /// Waits until the workflow shows the step, then answers as the page does.
        /// </summary>
        public void Answer(Step step, UserAction action, Action<WorkflowStorage> pageInput = null)
        {
            WaitFor(step);
            var until = DateTime.Now.AddSeconds(20);
            pageInput?.Invoke(Storage);
            Storage.UserAction = action;
            while (Storage.CurrentStep == step && Storage.UserAction != UserAction.None && DateTime.Now < until)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Waits until the workflow waits for the user on the step's page.
        /// </summary>
        public void WaitFor(Step step)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (Storage.CurrentStep != step || Storage.UserAction != UserAction.None)
            {
                if (DateTime.Now > until)
                {
                    Assert.True(false, "the workflow did not reach " + step + " but stays at " + Storage.CurrentStep);
                }

                Thread.Sleep(10);
            }
        }

        public void Shutdown()
        {
            _executor.Shutdown();
            WaitUntilDone();
        }

        public void WaitUntilDone()
        {
            Assert.True(_done.WaitOne(20000), "the workflow did not end at " + Storage.CurrentStep);
        }
    }
}
