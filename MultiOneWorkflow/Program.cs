/*
 * Runs a command-line workflow from start to finish. Main builds three loggers and an in-memory
 * WorkflowStorage, then runs a fixed chain of argument and license checks; each check either
 * returns Ok or ends the process with its own exit code. Next it fills the shared storage from the
 * parsed options, starts a background executor and blocks until the executor reports completion.
 * All CommandLine_ steps read the ArgumentParser and write into the static _storage, so later
 * steps rely on values stored by earlier ones, which fixes their order. The process exit code is
 * the first failing step's code or, after a full run, the storage's LastExitCode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using DaliCommunicationModule;
using Logging;
using MultiOneWorkflow.Factories;
using MultiOneWorkflowCore;
using NfcCommunication;
using StateMachineHandler;
using Utility;
using WorkflowActivities.Storage;

namespace MultiOneWorkflow
{
    /// <summary>
    /// Static entry point whose state lives in static fields: the loggers, the storage, the
    /// executor and the completion flag with its monitor object.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Flag to include only the simple set in the available comms interface list
        /// </summary>
        private const string ZENTEVIK_SIMPLESET_INTERFACE = "LCN9600";

        /// <summary>
        /// Naming of the verbose logger instance to be used in the CLI solution
        /// </summary>
        private const string VERBOSE_LOGGER_NAME = "MultiOne Workflow CLI log Verbose";

        /// <summary>
        /// Naming of the log always logger instance to be used in the CLI solution
        /// </summary>
        private const string LOG_ALWAYS_LOGGER_NAME = "MultiOne Workflow CLI log Always";

        /// <summary>
        /// Naming of the file log logger instance to be used in the CLI solution
        /// </summary>
        private const string LOG_FILE = "MultiOne Workflow CLI log to file";

        /// <summary>
        /// Flag and monitor object for concurrency problems
        /// </summary>
        private static readonly object _waitObject = new object();

        /// <summary>
        /// Set, under the monitor, when the executor is done
        /// </summary>
        private static bool _done;

        /// <summary>
        /// Handles all logging and has logging going to all destinations and verbose file logging
        /// </summary>
        private static ILogging _log;

        /// <summary>
        /// Handles all logging and has logging always going to console and file
        /// </summary>
        private static ILogging _logAlways;

        /// <summary>
        /// Handles all logging that should always go to file
        /// </summary>
        private static ILogging _logFile;

        /// <summary>
        /// The executor that handles the workflow in the background
        /// </summary>
        private static WorkflowExecutor _executor;

        /// <summary>
        /// The in-memory settings and results this run shares with its workflow
        /// </summary>
        private static WorkflowStorage _storage;

        /// <summary>
        /// Holds the privileges the user possess for the different features
        /// </summary>
        private static PrivilegeLicense _privileges;

        /// <summary>
        /// Names the command-line options. Unknown is declared first, so it has the value 0 and is
        /// the default of an uninitialised CommandOption.
        /// </summary>
        internal enum CommandOption
        {
            Unknown,
            FeatureFile,
            WorkflowFile,
            Protocol,
            Verbosity,
            ContinueOnRecoverableErrors,
            Scheduler,
            SupportedDevicesFile,
            GenerateAndExportLabelData,
            CityTouchClientSerializeViewmodelsOutputFileLocation,
            GetAvailableCommunicationInterfacePorts,
            CommunicationInterfacePort,
            CommunicationAddress,
            IncludeUniqueIdOfDeviceInLabelData,
            DataLoggingFileLocation,
            DataLoggingFileGenerationFrequency,
            DataLoggingReadDeviceProperties,
            ScheduleOutToConsole,
            GetAvailableDevice,
            Interface,
            Address,
            CommType,
            ContinueOnWarnings,
            IdentifyOnly,
            LabelDataFile,
            ProtocolCommType,
            CommAddress,
            CommunicationInterfaceId,
            DataLoggingFile,
            DataLoggingFrequency,
            DataLoggingFileFlag,
            DataLoggingFileGeneration
        }

        public static int Main(string[] args)
        {
            // Names the thread so that log lines written from the main thread can be told apart
            // from the executor's background work.
            Thread.CurrentThread.Name = "MultiOne Workflow Main Thread";

            AppDomain currentDomain = AppDomain.CurrentDomain;
            // This handler is registered before anything else runs, so any exception thrown later
            // is logged and ends the process with -1.
            currentDomain.UnhandledException += HandleUnhandledExceptionEvents;

            var interpreter = new ArgumentParser();

            // All three loggers write to this same file, which sits under an application-specific
            // data folder.
            var fileLocationPath = Path.Combine(AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash(), Strings.ResourceText39);
            // The verbose logger writes to both file and console, and its verbosity can be changed
            // later through SetVerbosity.
            _log = LoggerFactory.CreateLogger(VERBOSE_LOGGER_NAME, new List<Tuple<LogType, string>> { new Tuple<LogType, string>(LogType.File, fileLocationPath), new Tuple<LogType, string>(LogType.Console, null) }, true);
            // The always logger also targets file and console, but with a different pair of flags
            // from the verbose one, so its output does not depend on that verbosity.
            _logAlways = LoggerFactory.CreateLogger(LOG_ALWAYS_LOGGER_NAME, new List<Tuple<LogType, string>> { new Tuple<LogType, string>(LogType.File, fileLocationPath), new Tuple<LogType, string>(LogType.Console, null) }, false, true);
            // The file-only logger receives content that should not reach the console, such as the
            // raw argument line.
            _logFile = LoggerFactory.CreateLogger(LOG_FILE, new List<Tuple<LogType, string>> { new Tuple<LogType, string>(LogType.File, fileLocationPath) }, false);

            // The storage is created before any parsing because every later step writes its
            // results into it.
            _storage = new CliStorageFactory().GetWorkflowStorage();

            // These four checks run in this order, and each prints help before failing. Empty or
            // unparsable input stops first, then duplicates, then parse errors, then conflicting
            // options.
            ExitUnlessOk(CommandLine_ParseArguments(args, interpreter));
            ExitUnlessOk(CommandLine_CheckDuplicateArguments(interpreter));
            ExitUnlessOk(CommandLine_CheckParseErrors(interpreter));
            ExitUnlessOk(CommandLine_CheckArgumentConflicts(interpreter));

            if (interpreter.ShowHelp)
            {
                _log.SetVerbosity(interpreter.LogVerbosity);
            }

            // The raw command line goes only to the log file, joined with single spaces.
            _logFile.Info(string.Join(" ", args));

            _log.Info(WorkflowUtility.GetVersion());
            _log.Info(SystemInfo.FullSystemInfo);

            // The license check runs before the port listing, so even listing ports needs a usable
            // license or an active trial.
            ExitUnlessOk(CommandLine_SetLicenseMatrix());

            if (interpreter.IsPortListRequested)
            {
                // Listing ports always ends the process, with the listing's own code, so no
                // workflow runs in that mode.
                ExitWithCode(CommandLine_GetAvailableDevices(interpreter));
            }

            // Protocol settings must come before the workflow file step, because that step picks
            // its validator by the stored CommunicationType.
            ExitUnlessOk(CommandLine_SetProtocolSettings(interpreter));

            if (interpreter.HasIdentifyOnly)
            {
                // IdentifyOnly is stored here, before CommandLine_SetFileLocation and
                // CommandLine_SetScheduler, because both of those read _storage.IdentifyOnly to
                // decide whether to skip their checks.
                ExitUnlessOk(CommandLine_SetDeviceCollectionCheckSettings(interpreter));
            }

            ExitUnlessOk(CommandLine_SetFileLocation(interpreter));
            ExitUnlessOk(CommandLine_SetWorkflow(interpreter));
            ExitUnlessOk(CommandLine_SetFeatures(interpreter));
            ExitUnlessOk(CommandLine_SetDataSettings(interpreter));
            ExitUnlessOk(CommandLine_SetSupportedDevices(interpreter));
            ExitUnlessOk(CommandLine_SetScheduler(interpreter));
            ExitUnlessOk(CommandLine_SetDataLoggingSettings(interpreter));

            // CommandLine_ConfirmRequest only logs the settings and sets IgnoreWarnings; it has no
            // way to stop the run.
            CommandLine_ConfirmRequest(interpreter);

            // The executor gets the storage that has been filled in. Both event handlers are
            // attached before Start, so a Done or log event raised early is not missed.
            _executor = new CliExecutorFactory().GetExecutor(_storage, false, ExecutionDone.None);

            _executor.Done += HandleExecutorDoneEvent;
            _executor.LoggableEvent += HandleLoggableEvent;

            _executor.Start();

            // Blocks the main thread until HandleExecutorDoneEvent sets the flag.
            WaitForFlag(_waitObject);

            // The executor's result is read from the shared storage after the wait, and it becomes
            // the process exit code.
            return (int)_storage.LastExitCode;
        }

        /// <summary>
        /// Ends the process at once with the given code, even when that code is Ok.
        /// </summary>
        private static void ExitWithCode(ExitCode code)
        {
            Environment.Exit((int)code);
        }

        /// <summary>
        /// Lets the startup chain continue only on Ok. Any other code terminates the process
        /// immediately, so no later step or the executor runs.
        /// </summary>
        private static void ExitUnlessOk(ExitCode code)
        {
            if (code != ExitCode.Ok)
            {
                Environment.Exit((int)code);
            }
        }

        private static void CommandLine_ConfirmRequest(ArgumentParser interpreter)
        {
            // Copies the warnings option into the workflow configuration; every other value logged
            // below was set by earlier steps or files.
            _storage.WorkflowConfiguration.IgnoreWarnings = interpreter.ContinueOnWarnings;

            // Each line logs one configuration flag by picking one of two resource texts from its
            // boolean value.
            _log.Info(string.Format(Strings.ResourceText33, _storage.WorkflowConfiguration.IgnoreWarnings ? Strings.ResourceText06 : Strings.ResourceText15));

            _log.Info(_storage.WorkflowConfiguration.WriteAndVerify ? Strings.ResourceText49 : Strings.ResourceText50);

            _log.Info(string.Format(Strings.ResourceText26, _storage.WorkflowConfiguration.MultipleDeviceConfiguring ? Strings.ResourceText11 : Strings.ResourceText10));

            _log.Info(string.Format(Strings.ResourceText05, _storage.WorkflowConfiguration.CommissionAll ? Strings.ResourceText11 : Strings.ResourceText10));

            _log.Info(string.Format(Strings.ResourceText04, _storage.WorkflowConfiguration.CheckDeviceModel ? Strings.ResourceText11 : Strings.ResourceText10));

            _log.Info(string.Format(Strings.ResourceText09, _storage.WorkflowConfiguration.DaliFactoryNew ? Strings.ResourceText11 : Strings.ResourceText10));
        }

        private static ExitCode CommandLine_ParseArguments(string[] args, ArgumentParser interpreter)
        {
            // Running with no arguments at all is treated the same as a failed parse: an error,
            // the help text and ExitCode.Error.
            if (args.Any() == false || interpreter.Parse(args, _log) == false)
            {
                _log.Error(Strings.ResourceText28);
                CommandLine_PrintHelp();

                return ExitCode.Error;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Passes when no option was given twice; otherwise prints help and returns
        /// DuplicateArgument.
        /// </summary>
        private static ExitCode CommandLine_CheckDuplicateArguments(ArgumentParser interpreter)
        {
            if (interpreter.HasDuplicateArgument == false)
            {
                return ExitCode.Ok;
            }

            _log.Error(Strings.ResourceText28);
            CommandLine_PrintHelp();

            return ExitCode.DuplicateArgument;
        }

        /// <summary>
        /// Passes when the parser saw no malformed values; otherwise prints help and returns the
        /// generic Error code.
        /// </summary>
        private static ExitCode CommandLine_CheckParseErrors(ArgumentParser interpreter)
        {
            if (interpreter.HasParseError == false)
            {
                return ExitCode.Ok;
            }

            _log.Error(Strings.ResourceText28);
            CommandLine_PrintHelp();

            return ExitCode.Error;
        }

        /// <summary>
        /// Passes when no mutually exclusive options were combined; otherwise prints help and
        /// returns ConflictingArguments.
        /// </summary>
        private static ExitCode CommandLine_CheckArgumentConflicts(ArgumentParser interpreter)
        {
            if (interpreter.HasArgumentConflicts == false)
            {
                return ExitCode.Ok;
            }

            _log.Error(Strings.ResourceText28);
            CommandLine_PrintHelp();

            return ExitCode.ConflictingArguments;
        }

        /// <summary>
        /// In identify-only mode no file location is needed; otherwise either a feature file or a
        /// scheduler file is required.
        /// </summary>
        private static ExitCode CommandLine_SetFileLocation(ArgumentParser interpreter)
        {
            // The identify-only value comes from storage, so this depends on
            // CommandLine_SetDeviceCollectionCheckSettings having run first.
            if (_storage.IdentifyOnly)
            {
                _log.Info(string.Format(Strings.ResourceText41));

                return ExitCode.Ok;
            }

            // The run fails only when neither file kind was given; supplying either one is enough
            // to pass.
            if (interpreter.HasFeatureFile == false && interpreter.HasSchedulerFile == false)
            {
                _log.Error(Strings.ResourceText30);
                CommandLine_PrintHelp();

                return ExitCode.Error;
            }

            // Only the feature file value is stored; when just a scheduler file was given, this
            // assigns the parser's FeatureFile value as it stands.
            _storage.FileLocation = interpreter.FeatureFile;

            return ExitCode.Ok;
        }

        /// <summary>
        /// Applies label data settings only when a label data location was given. The fixed true
        /// and false arguments are passed unchanged to the configurator together with the unique-id
        /// option.
        /// </summary>
        private static ExitCode CommandLine_SetWorkflow(ArgumentParser interpreter)
        {
            if (interpreter.HasLabelDataLocation == false)
            {
                return ExitCode.Ok;
            }

            try
            {
                WorkflowConfigurator.ConfigureStorageByLabelDataSettings(_storage,
                    true,
                    interpreter.LabelDataLocation,
                    false,
                    interpreter.IncludeUniqueIdOfDevice);
            }
            catch (WorkflowConfiguratorException exception)
            {
                _log.Error(exception.Message);

                // Any configurator failure at this step is reported with the
                // label-data/workflow-file conflict code, whatever the message says.
                return ExitCode.ConflictingArgumentLabelDataAndWorkflowFile;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Loads the workflow configuration file, if one was given, and checks it against the
        /// selected protocol.
        /// </summary>
        private static ExitCode CommandLine_SetFeatures(ArgumentParser interpreter)
        {
            if (interpreter.HasWorkflowConfigurationFile == false)
            {
                return ExitCode.Ok;
            }

            // The path is stored before the existence check, so storage keeps it even when this
            // step then fails.
            _storage.WorkflowConfigurationFileLocation = interpreter.WorkflowConfigurationFile;

            if (File.Exists(interpreter.WorkflowConfigurationFile) == false)
            {
                _log.Error(string.Format(Strings.ResourceText53, interpreter.WorkflowConfigurationFile));

                return ExitCode.WorkflowFileNotFound;
            }

            try
            {
                WorkflowConfigurator.ConfigureStorageByWorkflowConfigurationFile(_storage, interpreter.WorkflowConfigurationFile);

                // The validator is chosen by the CommunicationType stored in
                // CommandLine_SetProtocolSettings, so a workflow file valid for one protocol can
                // be rejected under another.
                WorkflowDataHandler.WorkflowFileValidatorStrategy.GetWorkflowFileValidator(_storage.CommunicationType).ValidateWorkflowFileForProtocol(_storage.WorkflowConfiguration);
            }
            catch (WorkflowConfiguratorException exception)
            {
                _log.Error(exception.Message);

                return ExitCode.WorkflowFileIsNotValidForProtocol;
            }

            // A configuration that loaded without throwing can still be marked invalid. Both
            // failure paths return the same code, but this one logs the configuration's own error
            // message.
            if (_storage.WorkflowConfiguration.IsValid == false)
            {
                _log.Error(_storage.WorkflowConfiguration.ErrorMessage);

                return ExitCode.WorkflowFileIsNotValidForProtocol;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Loads the supported devices file when one is given. A missing file and a file that fails
        /// to parse get different exit codes, so callers can tell them apart.
        /// </summary>
        private static ExitCode CommandLine_SetSupportedDevices(ArgumentParser interpreter)
        {
            if (interpreter.HasSupportedDevicesFile == false)
            {
                return ExitCode.Ok;
            }

            if (File.Exists(interpreter.SupportedDevicesFile) == false)
            {
                _log.Error(string.Format(Strings.ResourceText52, interpreter.SupportedDevicesFile));
                return ExitCode.SupportedDevicesFileNotFound;
            }

            try
            {
                WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(_storage, interpreter.SupportedDevicesFile);
            }
            catch (WorkflowConfiguratorException exception)
            {
                _log.Error(exception.Message);

                return ExitCode.SupportedDevicesParsingError;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Applies the scheduler file, which is accepted only with the Dali comm type.
        /// </summary>
        private static ExitCode CommandLine_SetScheduler(ArgumentParser interpreter)
        {
            // In identify-only mode a scheduler file is ignored, with an info message, even when
            // one was supplied.
            if (_storage.IdentifyOnly)
            {
                _log.Info(string.Format(Strings.ResourceText42));

                return ExitCode.Ok;
            }

            if (interpreter.HasSchedulerFile == false)
            {
                return ExitCode.Ok;
            }

            // Any comm type other than Dali together with a scheduler file ends the run with an
            // error and the help text.
            if (interpreter.SelectedCommType != CommType.Dali)
            {
                _log.Error(Strings.ResourceText40);
                CommandLine_PrintHelp();

                return ExitCode.Error;
            }

            try
            {
                WorkflowConfigurator.ConfigureStorageBySchedulerFile(_storage, interpreter.SchedulerFile, interpreter.ScheduleOutputToConsole);
            }
            catch (WorkflowConfiguratorException exception)
            {
                _log.Error(exception.Message);

                return ExitCode.ScheduleParsingError;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Copies the optional view-model output location and communication address into storage;
        /// this step never fails.
        /// </summary>
        private static ExitCode CommandLine_SetDataSettings(ArgumentParser interpreter)
        {
            if (interpreter.HasCityTouchViewmodelsFile)
            {
                _storage.CityTouchClientSerializedViewmodelsLocation = interpreter.CityTouchViewmodelsFile;
            }

            if (interpreter.HasCommunicationInterfaceId)
            {
                _storage.CommunicationAddress = interpreter.CommunicationInterfaceId;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Applies data logging settings only when logging is enabled. The parser's file, frequency
        /// and read-properties values go to the configurator between the fixed true and false
        /// flags.
        /// </summary>
        private static ExitCode CommandLine_SetDataLoggingSettings(ArgumentParser interpreter)
        {
            // Data logging file
            if (interpreter.DataLoggingEnabled == false)
            {
                return ExitCode.Ok;
            }

            try
            {
                WorkflowConfigurator.ConfigureStorageByDataLoggingSettings(_storage,
                    true,
                    interpreter.DataLoggingFile,
                    interpreter.DataLoggingFrequency,
                    interpreter.DataLoggingReadDeviceProperties,
                    false);
            }
            catch (WorkflowConfiguratorException exception)
            {
                _log.Error(exception.Message);

                // Every configurator rejection here maps to DataLoggingSettingsError.
                return ExitCode.DataLoggingSettingsError;
            }

            return ExitCode.Ok;
        }

        private static ExitCode CommandLine_SetLicenseMatrix()
        {
            // The license must be created before PrivilegeLicense is constructed and queried
            // below.
            WorkflowLicenseFactory.CreateLicense();
            _privileges = new PrivilegeLicense();

            var features = _privileges.GetExtraValues();
            // Builds one "key: value" line per entry, each ending in CRLF. For example, the
            // entries A=1 and B=0 give "A: 1\r\nB: 0\r\n"; no entries give an empty string.
            var featuresString = features.Aggregate(string.Empty, (currentString, keyValuePair) => currentString + $"{keyValuePair.Key}: {keyValuePair.Value}\r\n");
            _log.Info(featuresString);

            var workflowType = _privileges.GetFlagValues();
            var workflowTypeString = workflowType.Aggregate(string.Empty, (currentString, keyValuePair) => currentString + $"{keyValuePair.Key}: {keyValuePair.Value}\r\n");
            _log.Info($"Workflow Type: \r\n{workflowTypeString}");

            // The "Licensed to" line is written only when the version string is neither null nor
            // empty.
            if (string.IsNullOrEmpty(_privileges.GetVersionString()) == false)
            {
                _log.Info($"Licensed to {_privileges.GetVersionString()}\r\n");
            }

            // In a time-limited build an expired trial fails with Error before activation is
            // checked. Inside the trial the license must still be active, and on success the end
            // date is logged in invariant culture.
            if (AssemblyInfo.GetTimeBomb())
            {
                if (!AssemblyInfo.WithinTrialPeriod())
                {
                    _log.Fatal(string.Format(Strings.ResourceText45, AssemblyInfo.EndOfTrialPeriod().ToString(CultureInfo.InvariantCulture)));
                    return ExitCode.Error;
                }

                if (!IsLicenseActive())
                {
                    return ExitCode.AllFeaturesUnlicensed;
                }

                _log.Info(string.Format(Strings.ResourceText46, AssemblyInfo.EndOfTrialPeriod().ToString(CultureInfo.InvariantCulture)));
                return ExitCode.Ok;
            }

            // Outside a time-limited build only activation is checked, and an inactive license
            // ends the run with AllFeaturesUnlicensed.
            if (!IsLicenseActive())
            {
                return ExitCode.AllFeaturesUnlicensed;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Copies the identify-only option into storage; Main calls this only when that option was
        /// given.
        /// </summary>
        private static ExitCode CommandLine_SetDeviceCollectionCheckSettings(ArgumentParser interpreter)
        {
            _storage.IdentifyOnly = interpreter.IdentifyOnly;
            return ExitCode.Ok;
        }

        private static ExitCode CommandLine_SetProtocolSettings(ArgumentParser interpreter)
        {
            // The options are looked up for the selected comm type before the checks, because both
            // the interactive check and the address match need them.
            var portOptions = CommandLine_GetProtocolOptions(interpreter.SelectedCommType);

            // In interactive mode a comm type is required, and an address is required when more
            // than one port exists. In non-interactive mode neither is enforced here.
            if (interpreter.IsInteractive)
            {
                if (interpreter.HasCommType == false)
                {
                    _log.Error(Strings.ResourceText23);
                    CommandLine_PrintHelp();

                    return ExitCode.MissingProtocol;
                }

                if (portOptions.Count > 1 && interpreter.HasCommAddress == false)
                {
                    _log.Error(Strings.ResourceText27);
                    CommandLine_PrintHelp();

                    return ExitCode.MissingPort;
                }
            }

            // The comm type is stored even when no port is chosen below.
            _storage.CommunicationType = interpreter.SelectedCommType;

            if (interpreter.HasCommAddress)
            {
                // The given address must match a port name, ignoring case. For example, with the
                // option COM3 mapped to interface X, the address "com3" matches.
                if (portOptions.Any(pair => string.Equals(pair.Key, interpreter.CommAddress, StringComparison.OrdinalIgnoreCase)) == false)
                {
                    _log.Error(Strings.ResourceText43);
                    CommandLine_PrintHelp();

                    return ExitCode.ConflictingArgumentsProtocolAndPort;
                }

                var selectedPortOption = portOptions.First(x => string.Equals(x.Key, interpreter.CommAddress, StringComparison.OrdinalIgnoreCase));

                _storage.SelectedInterface = selectedPortOption.Value;
                // For that example, SelectedInterface becomes X, while SelectedPort keeps the
                // user's spelling "com3" rather than the dictionary key.
                _storage.SelectedPort = interpreter.CommAddress;
            }
            else if (portOptions != null && portOptions.Count == 1)
            {
                // With no address and exactly one option, that port is picked automatically. With
                // zero options, or several in non-interactive mode, storage is left without a
                // selection.
                _storage.SelectedInterface = portOptions.First().Value;
                _storage.SelectedPort = portOptions.First().Key;
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Lists the ports for the protocol given with the list option; it needs that protocol to
        /// be known.
        /// </summary>
        private static ExitCode CommandLine_GetAvailableDevices(ArgumentParser interpreter)
        {
            if (interpreter.IsPortListProtocolKnown == false)
            {
                _log.Error(Strings.ResourceText23);
                CommandLine_PrintHelp();

                return ExitCode.MissingProtocol;
            }

            var portOptions = CommandLine_GetProtocolOptions(interpreter.PortListCommType);

            if (portOptions.Any())
            {
                foreach (var pair in portOptions)
                {
                    // Port names go straight to the console, one per line, bypassing the loggers,
                    // so that they can be read as plain output.
                    Console.WriteLine(pair.Key);
                }

                return ExitCode.Ok;
            }

            // With no ports found, a protocol-specific message is logged, but the result is still
            // Ok.
            if (interpreter.PortListCommType == CommType.Dali)
            {
                _log.Info(Strings.ResourceText29);
            }
            else
            {
                _log.Info(Strings.ResourceText31);
            }

            return ExitCode.Ok;
        }

        /// <summary>
        /// Checks whether the license is activated and usable, and lets the user know when it is not.
        /// </summary>
        /// <returns>False if the license is not activated or not usable</returns>
        private static bool IsLicenseActive()
        {
            // The activation flag is checked first; when it is false the status check below is
            // skipped.
            if (!_privileges.IsActivated2)
            {
                _log.Fatal(Strings.ResourceText32);
                return false;
            }

            // An activation status whose integer value is 2 is also treated as unusable, with its
            // own fatal message.
            if ((int)_privileges.CheckActivationStatus(false) == 2)
            {
                _log.Fatal(Strings.ResourceText24);
                return false;
            }

            return true;
        }

        private static void HandleUnhandledExceptionEvents(object sender, UnhandledExceptionEventArgs e)
        {
            // The cast assumes the thrown object is an Exception, which holds for exceptions
            // raised from C# code.
            Exception exception = (Exception)e.ExceptionObject;

            _log.Fatal(@"Message :" + exception.Message);
            _log.Fatal(@"Source :" + exception.Data);
            _log.Fatal(@"StackTrace :" + exception.StackTrace);
            // The null-conditional operator keeps this handler working when the crash happens
            // before the executor exists, in which case the trace is logged as empty.
            _log.Fatal(@"Activity Trace: " + _executor?.ActivityTrace);

            // Exit code -1 sets unhandled crashes apart from the ExitCode values returned by the
            // startup steps.
            Environment.Exit(-1);
        }

        /// <summary>
        /// Called when a logging request comes from any part of the solution
        /// </summary>
        /// <param name="sender">No interface used in this parameter</param>
        /// <param name="e">The event args contains what we need the evaluate and what to log</param>
        private static void HandleLoggableEvent(object sender, LoggableEventArgs e)
        {
            ILogging loggingOutput;

            // Select the correct logging object to be used.
            switch (e.LogType)
            {
                case LoggableEventArgs.Type.LogAlways:
                    loggingOutput = _logAlways;
                    break;
                case LoggableEventArgs.Type.LogFile:
                    loggingOutput = _logFile;
                    break;
                case LoggableEventArgs.Type.LogNormal:
                default:
                    loggingOutput = _log;
                    break;
            }

            // Only Error and Info levels are written; messages at any other level are dropped.
            if (e.Level == LoggableEventArgs.Levels.Error)
            {
                loggingOutput.Error(e.Message);
                return;
            }

            if (e.Level != LoggableEventArgs.Levels.Info)
            {
                return;
            }

            loggingOutput.Info(e.Message);
        }

        /// <summary>
        /// Raised by the executor when the workflow ends, possibly on another thread; it releases
        /// the waiting Main.
        /// </summary>
        private static void HandleExecutorDoneEvent(object sender, ExecutorDoneEventArgs eventArgs)
        {
            _log.Info(Strings.ResourceText44);

            SetFlag(_waitObject);
        }

        private static void CommandLine_PrintHelp()
        {
            // Logs the usage text through the verbose logger.
            _log.Info(Strings.ResourceText16);
        }

        /// <summary>
        /// Sets the flag and pulses while holding the monitor, so the change cannot fall between
        /// the waiter's check and its Wait call.
        /// </summary>
        private static void SetFlag(object syncObject)
        {
            Monitor.Enter(syncObject);
            try
            {
                _done = true;
                Monitor.Pulse(syncObject);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }

        private static void WaitForFlag(object syncObject)
        {
            // Wait gives up the monitor while blocked and takes it back on waking, so the loop
            // re-checks _done safely.
            Monitor.Enter(syncObject);
            try
            {
                // Waits until SetFlag has set the done flag, which also covers a Done event
                // raised before this thread got here.
                while (!_done)
                {
                    Monitor.Wait(syncObject);
                }
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }

        /// <summary>
        /// Builds a map from port name to the name of the interface that offers it. Comm types
        /// other than Dali and Nfc get an empty map, never null.
        /// </summary>
        private static Dictionary<string, string> CommandLine_GetProtocolOptions(CommType communicationType)
        {
            var portOptions = new Dictionary<string, string>();

            if (communicationType == CommType.Dali)
            {
                // The handler is created only to read its settings, and it is disposed as soon as
                // the options are collected.
                using (var daliService = DaliCommunicationFactory.CreateDaliCommHandler())
                {
                    CommunicationSetting setting = daliService.Settings;
#pragma warning disable 0618
                    // Reads two fixed entries of the first group's first value, at indexes 0 and
                    // 25. Each entry's nested item names become keys mapped to that entry's name,
                    // and a port name seen twice would make Add throw.
                    if (setting.Groups[0].Values[0].Items[0].Items[0].Items.Length > 0)
                    {
                        foreach (ItemValue item in setting.Groups[0].Values[0].Items[0].Items[0].Items)
                        {
                            portOptions.Add(item.Name, setting.Groups[0].Values[0].Items[0].Name);
                        }
                    }

                    if (setting.Groups[0].Values[0].Items[25].Items[0].Items.Length > 0)
                    {
                        foreach (ItemValue item in setting.Groups[0].Values[0].Items[25].Items[0].Items)
                        {
                            portOptions.Add(item.Name, setting.Groups[0].Values[0].Items[25].Name);
                        }
                    }
#pragma warning restore 0618
                }
            }

            if (communicationType == CommType.Nfc)
            {
                // The Nfc module is likewise created just to read its settings, and it is disposed
                // afterwards.
                using (var nfcService = NfcCommunicationFactory.CreateNfcCommunicationModule(true))
                {
                    CommunicationSetting setting = nfcService.Settings;

#pragma warning disable 0618
                    var items = setting.Groups[0].Values[0].Items;

                    for (var i = 0; i < items.Length; i++)
                    {
                        // One named item is added as its own port and interface. Every other item
                        // adds each name under its first child's items as a port mapped to the
                        // parent item's name.
                        switch (items[i].Name)
                        {
                            case "NORVANIXOperatingMode":
                                portOptions.Add(items[i].Name, items[i].Name);
                                break;
                            default:
                                var modeItems = items[i].Items[0].Items;
                                foreach (var modeItem in modeItems)
                                {
                                    portOptions.Add(modeItem.Name, items[i].Name);
                                }
                                break;
                        }
                    }
#pragma warning restore 0618
                }
            }

            // Keys are compared case-sensitively inside the dictionary; callers do
            // case-insensitive matching themselves.
            return portOptions;
        }
    }
}
