using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ActivitiesInterface;
using CommLayerInterface;
using DaliCommunicationModule;
using DevLayer.Activity;
using FeatureGenerics.ViewModel;
using NfcCommunication;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities
{
    /// <summary>
    /// What every activity shares: the storage of the run, its Done and LoggableEvent events, and
    /// Terminate. Run calls Execute on the executor's thread and reports the purpose it returns.
    /// </summary>
    public abstract class ActivityBase : IActivity
    {
        protected ActivityBase(WorkflowStorage storage, bool waitForUserInput)
        {
            Storage = storage;
            _waitForUserInput = waitForUserInput;
        }

        public event EventHandler<StateEventArgs> Done;

        public event EventHandler<LoggableEventArgs> LoggableEvent;

        public string Name => GetType().Name;

        protected WorkflowStorage Storage { get; }

        /// <summary>
        /// Whether the activity shows its page and waits for the user's choice: when its factory
        /// asks for it, and in the desktop program, whose executor factory runs every workflow under
        /// the AutoDetect profile. The command line runs under DEFAULT and never waits.
        /// </summary>
        protected bool WaitForUserInput => _waitForUserInput || Storage.ApplicationProfile == WorkflowProfile.AutoDetect;

        private readonly bool _waitForUserInput;

        protected volatile bool Terminated;

        public void Run()
        {
            var purpose = Execute();
            Done?.Invoke(this, new StateEventArgs(purpose));
        }

        /// <summary>
        /// Ends a wait of this activity, now or when it runs next: a terminated run is not resumed.
        /// </summary>
        public void Terminate()
        {
            Terminated = true;
        }

        /// <summary>
        /// Does the activity's work and returns its purpose (SuccessPurpose, FailurePurpose, ...).
        /// </summary>
        protected abstract object Execute();

        /// <summary>
        /// The handlers of the DALI interface and the NFC reader the run uses.
        /// </summary>
        protected DaliCommHandler Dali => (DaliCommHandler)Storage.CommunicationManager.GetCommunicationHandler(CommType.Dali);

        protected NfcCommHandler Nfc => (NfcCommHandler)Storage.CommunicationManager.GetCommunicationHandler(CommType.Nfc);

        /// <summary>
        /// Reads memory of the identified device: the tag in the NFC reader's field, or the DALI
        /// gear at its short address. Null when the device does not answer.
        /// </summary>
        protected byte[] ReadDeviceMemory(byte bank, byte start, int count)
        {
            return Storage.CommunicationType == CommType.Nfc
                ? Nfc.ReadMemory(bank, start, count)
                : Dali.ReadMemory(DaliAddress, bank, start, count);
        }

        protected bool WriteDeviceMemory(byte bank, byte start, byte[] data)
        {
            return Storage.CommunicationType == CommType.Nfc
                ? Nfc.WriteMemory(bank, start, data)
                : Dali.WriteMemory(DaliAddress, bank, start, data);
        }

        /// <summary>
        /// The identified gear's short address; once it is reset, or in a run that identifies no
        /// device (a schedule), broadcast, which reaches the gear on the bus.
        /// </summary>
        protected byte DaliAddress => (Storage.ReadDevice?.Identity as DaliDevice)?.ShortAddress ?? DaliCommHandler.Broadcast;

        /// <summary>
        /// Writes the data to the file in the format; an error writing it fails the step with the
        /// error step.
        /// </summary>
        protected object Export(FileFormat format, List<SerializedFeatureItemData> data, string file, Step errorStep, string what)
        {
            try
            {
                SerializedFeatureItemDataExporterFactory.CreateExporter(format).Export(data, file);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException)
            {
                return Fail(errorStep, exception.Message, what + " cannot be written: " + exception.Message);
            }

            Log(what + " written to " + file + ".");
            return new SuccessPurpose();
        }

        /// <summary>
        /// Watches the NFC reader until a tag is in its field (present) or none is (not present),
        /// opening it anew each time it looks; terminating the run cancels the watch.
        /// </summary>
        protected object WatchTag(bool present)
        {
            while (!Terminated && !(Nfc.Connect(Storage.SelectedInterface, Storage.SelectedPort) && Nfc.IsTagPresent() == present))
            {
                Thread.Sleep(100);
            }

            return Terminated ? (object)new CancelPurpose() : new SuccessPurpose();
        }

        /// <summary>
        /// Locks or opens the memory banks the features of the file lie in: on a DALI gear the lock
        /// byte of each bank (bank 0 is read-only and has none); an NFC tag has no lock.
        /// </summary>
        protected object SetMemoryBankLocks(bool locked)
        {
            if (Storage.CommunicationType == CommType.Dali)
            {
                foreach (var bank in Storage.FeatureConfigFileData.Features.Select(feature => feature.Bank).Where(bank => bank > 0).Distinct())
                {
                    if (!Dali.SetMemoryBankLock(DaliAddress, bank, locked))
                    {
                        var message = "The lock of memory bank " + bank + " cannot be " + (locked ? "closed." : "opened.");
                        return Fail(Storage.CurrentStep, message, message);
                    }
                }
            }

            return new SuccessPurpose();
        }

        protected void Log(string message, LoggableEventArgs.Levels level = LoggableEventArgs.Levels.Info, LoggableEventArgs.Type logType = LoggableEventArgs.Type.LogNormal)
        {
            LoggableEvent?.Invoke(this, new LoggableEventArgs(message, DateTime.Now, level, logType));
        }

        /// <summary>
        /// Ends the activity on an error: the desktop program shows the error step with the error
        /// code's text, the command line logs the text and ends with an error.
        /// </summary>
        protected object Fail(Step errorStep, ErrorCode errorCode, string text)
        {
            return Fail(errorStep, ((int)errorCode).ToString(CultureInfo.InvariantCulture), text);
        }

        /// <summary>
        /// As above, for an error that has no error code: the desktop program shows the text.
        /// </summary>
        protected object Fail(Step errorStep, string guiMessage, string text, ExitCode exitCode = ExitCode.Error)
        {
            Storage.GuiMessage = guiMessage;
            Storage.LastExitCode = exitCode;
            Storage.ConfigurationResult = ConfigurationResult.Failure;
            Log(Languages.Languages.PrefixWithErrorNumber(text), LoggableEventArgs.Levels.Error);
            if (!WaitForUserInput)
            {
                Storage.CurrentStep = errorStep;
                return new FailurePurpose();
            }

            // The error page offers retry, skip and exit; acknowledging it fails the step.
            var action = WaitForUserAction(errorStep);
            return action == UserAction.Ok ? new FailurePurpose() : PurposeOf(action);
        }

        /// <summary>
        /// Shows the step and waits until the desktop program's page sets the user's choice, or the
        /// run is terminated (which counts as Exit).
        /// </summary>
        protected UserAction WaitForUserAction(Step step)
        {
            Storage.UserAction = UserAction.None;
            Storage.CurrentStep = step;
            while (!Terminated && Storage.UserAction == UserAction.None)
            {
                Thread.Sleep(20);
            }

            return Terminated ? UserAction.Exit : Storage.UserAction;
        }

        /// <summary>
        /// The outcome the user's choice asks for: go on, retry, skip the device, or cancel.
        /// </summary>
        protected static object PurposeOf(UserAction action)
        {
            switch (action)
            {
                case UserAction.Retry:
                    return new RetryPurpose();
                case UserAction.Skip:
                    return new SkipPurpose();
                case UserAction.Exit:
                case UserAction.None:
                    return new CancelPurpose();
                default:
                    return new SuccessPurpose();
            }
        }
    }
}
