/*
 * Turns the console application's command-line arguments into read-only properties that the rest
 * of the program reads after calling Parse. Parse resets the state, rejects an odd-length array,
 * lowercases every flag and value, and pairs each flag with the value after it in a dictionary
 * keyed by CommandOption. It then logs discouraged flag combinations and runs a fixed sequence of
 * small steps, each of which reads one key and sets a value property and its Has flag. Problems
 * are reported through the ILogging instance and the HasParseError, HasDuplicateArgument and
 * HasArgumentConflicts properties, not through the return value. Some steps only warn when a flag
 * depends on another flag that was not given.
 */
using CommLayerInterface;
using Logging;
using MultiOneWorkflow;
using MultiOneWorkflow.CommandLineArguments;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using WorkflowActivities.Storage;
using static MultiOneWorkflow.Program;

internal class ArgumentParser
{
    /// <summary>
    /// Accepted /v values, matched after lowercasing, so "/v Warning" becomes "warning" and maps to
    /// Verbosity.Warning.
    /// </summary>
    private const string VERBOSITY_INFO = "info";
    private const string VERBOSITY_WARNING = "warning";
    private const string VERBOSITY_ERROR = "error";
    private const string VERBOSITY_FATAL = "fatal";

    /// <summary>
    /// Flags are compared against lowercased input, so any casing matches; for example "/F" becomes
    /// "/f" before ParseArgument sees it.
    /// </summary>
    private const string FLAG_SCHEDULER_FILE = "/f";
    private const string FLAG_PROTOCOL = "/p";
    private const string FLAG_INTERFACE = "/i";
    private const string FLAG_VERBOSITY = "/v";
    private const string FLAG_LABEL_DATA_LOCATION = "/w";
    private const string FLAG_CONTINUE_ON_WARNINGS = "/c";
    private const string FLAG_FEATURE_FILE = "/s";
    private const string FLAG_WORKFLOW_CONFIGURATION_FILE = "/d";
    private const string FLAG_CTC_SERIALIZE_VIEWMODELS = "/l";
    private const string FLAG_SCHEDULE_OUTPUT_TO_CONSOLE = "/lu";
    private const string FLAG_GET_AVAILABLE_COMMUNICATION_INTERFACES = "/il";
    private const string FLAG_COMMUNICATION_INTERFACE = "/id";
    private const string FLAG_COMMUNICATION_ADDRESS = "/addr";
    private const string FLAG_DATALOGGING_FILE_LOCATION = "/dll";
    private const string FLAG_DATALOGGING_GENERATION_FREQUENCY = "/dlf";
    private const string FLAG_IDENTIFY_ONLY = "/dldp";

    /// <summary>
    /// Values accepted by /i, /il and /p; ParseProtocol turns any other value into CommType.None.
    /// </summary>
    private const string PROTOCOL_DALI = "d";
    private const string PROTOCOL_NFC = "s";

    /// <summary>
    /// Accepted /dlf values; "Month" is lowercased to "month" and maps to PerMonth.
    /// </summary>
    private const string DATALOGGING_GENERATION_FREQUENCY_DEVICE = "device";
    private const string DATALOGGING_GENERATION_FREQUENCY_DAY = "day";
    private const string DATALOGGING_GENERATION_FREQUENCY_WEEK = "week";
    private const string DATALOGGING_GENERATION_FREQUENCY_MONTH = "month";

    /// <summary>
    /// /identifyonly sets IncludeUniqueIdOfDevice and /ctc sets DataLoggingReadDeviceProperties,
    /// while /dldp above sets IdentifyOnly.
    /// </summary>
    private const string FLAG_INCLUDE_UNIQUE_ID_OF_DEVICE_IN_LABEL_DATA = "/identifyonly";
    private const string FLAG_DATALOGGING_READ_DEVICE_PROPERTIES = "/ctc";

    internal const string PARAMETER_ALL = "all";

    private const string FLAG_SUPPORTED_DEVICES_FILE = "/so";

    /// <summary>
    /// Value properties are not all reset by Parse, so read a value only when its matching Has flag
    /// is true.
    /// </summary>
    internal bool ShowHelp { get; private set; }
    internal Verbosity LogVerbosity { get; private set; }
    internal bool HasFeatureFile { get; private set; }
    internal string FeatureFile { get; private set; }
    internal bool HasSupportedDevicesFile { get; private set; }
    internal string SupportedDevicesFile { get; private set; }
    internal bool HasWorkflowConfigurationFile { get; private set; }
    internal string WorkflowConfigurationFile { get; private set; }
    internal bool IsInteractive { get; private set; }
    internal bool HasCommType { get; private set; }
    /// <summary>
    /// Reset to Dali on each Parse, so without /i or /il it still reads Dali; an unrecognised /i
    /// value sets it to None.
    /// </summary>
    internal CommType SelectedCommType { get; private set; }
    internal bool HasSchedulerFile { get; private set; }
    internal string SchedulerFile { get; private set; }
    internal bool HasLabelDataLocation { get; private set; }
    internal string LabelDataLocation { get; private set; }
    internal bool IsPortListRequested { get; private set; }
    internal bool IsPortListProtocolKnown { get; private set; }
    internal CommType PortListCommType { get; private set; }
    internal bool HasCommAddress { get; private set; }
    internal string CommAddress { get; private set; }
    internal string CityTouchViewmodelsFile { get; private set; }
    internal bool HasCityTouchViewmodelsFile { get; private set; }
    internal bool HasCommunicationInterfaceId { get; private set; }
    /// <summary>
    /// Set only when the /id value parses as a byte; otherwise it keeps whatever an earlier call
    /// left.
    /// </summary>
    internal byte? CommunicationInterfaceId { get; private set; }
    internal bool IncludeUniqueIdOfDevice { get; private set; }
    internal bool ContinueOnWarnings { get; private set; }
    internal bool DataLoggingEnabled { get; private set; }
    internal string DataLoggingFile { get; private set; }
    internal DataLoggingFileGenerationFrequency DataLoggingFrequency { get; private set; }
    internal bool DataLoggingReadDeviceProperties { get; private set; }
    internal bool ScheduleOutputToConsole { get; private set; }
    internal bool HasIdentifyOnly { get; private set; }
    internal bool IdentifyOnly { get; private set; }
    /// <summary>
    /// These three flags and the logger are the only error report, because Parse returns true
    /// whenever the argument count is even.
    /// </summary>
    internal bool HasArgumentConflicts { get; private set; }
    internal bool HasDuplicateArgument { get; private set; }
    internal bool HasParseError { get; private set; }

    /// <summary>
    /// Parses the arguments passed to the console application.
    /// </summary>
    /// <param name="args">The arguments, given as flag - value pairs.</param>
    /// <param name="logger">Logger that receives errors and warnings found while parsing.</param>
    /// <returns>False when the arguments are not given in pairs, otherwise true.</returns>
    internal bool Parse(string[] args, ILogging logger)
    {
        // Resets state so that calling Parse again on the same instance starts from defaults.
        // LogVerbosity, FeatureFile, SupportedDevicesFile, WorkflowConfigurationFile, the other
        // file names, IncludeUniqueIdOfDevice, IsPortListProtocolKnown, HasCommType,
        // CommunicationInterfaceId and IdentifyOnly are not reset and keep their earlier values.
        ShowHelp = false;
        HasFeatureFile = false;
        HasWorkflowConfigurationFile = false;
        HasSchedulerFile = false;
        IsInteractive = false;
        SelectedCommType = CommType.Dali;
        HasSupportedDevicesFile = false;
        HasLabelDataLocation = false;
        HasCityTouchViewmodelsFile = false;
        IsPortListRequested = false;
        PortListCommType = CommType.Dali;
        HasCommAddress = false;
        ContinueOnWarnings = false;
        HasCommunicationInterfaceId = false;
        DataLoggingEnabled = false;
        DataLoggingFrequency = DataLoggingFileGenerationFrequency.PerDevice;
        DataLoggingReadDeviceProperties = false;
        ScheduleOutputToConsole = false;
        HasIdentifyOnly = false;
        HasArgumentConflicts = false;
        HasDuplicateArgument = false;
        HasParseError = false;

        // The reset above runs first, so even a call that throws here leaves the reset properties
        // at their defaults.
        if (args == null)
        {
            throw new ArgumentNullException(Strings.ResourceText01);
        }

        //1 The arguments must come as flag - value pairs
        if (!IsEven(args.Length))
        {
            // An odd count, such as "/f file /v", returns false with nothing logged and
            // HasParseError still false, so the caller must treat false itself as a usage error.
            return false;
        }

        //2 Parse the LowerCase version of the arguments received as input
        string[] lowerCasedArguments = GenerateLowerCasedArguments(args);

        //3 It is safe to parse the rest of the arguments
        Dictionary<CommandOption, string> parsedArgs = ParseLowerCasedArguments(logger, lowerCasedArguments);

        // Works on the full lowercased array rather than on parsedArgs, so it also sees pairs
        // after the point where ParseLowerCasedArguments stopped.
        CheckDiscouragedCombinations(lowerCasedArguments, logger);
        ParseCommonArguments(parsedArgs, logger);
        // Each step below reads only parsedArgs, except the presence warnings. Those read flags
        // set by earlier steps, so ParseSchedulerFile must run before its /lu check,
        // ParseLabelDataLocation before /identifyonly, and the /dll handling before /dlf and /ctc.
        ParseIdentifyOnly(parsedArgs);
        ParseFeatureFile(parsedArgs);
        ParseCommunication(parsedArgs);
        ParseSchedulerFile(parsedArgs, logger);
        ParseLabelDataLocation(parsedArgs, logger);
        ParseCityTouchOutputAndInterfaceId(parsedArgs);
        ParseDataLogging(parsedArgs, logger);

        // True here does not mean the input was valid; unknown flags, duplicates, bad values and
        // conflicts appear only in the Has* error flags and the log.
        return true;
    }

    private static string[] GenerateLowerCasedArguments(string[] args)
    {
        // Values are lowercased along with flags, so path values such as the /f file name reach
        // their properties in lower case, and a null element throws NullReferenceException here.
        return Array.ConvertAll(args, input => input.ToLowerInvariant());
    }

    #region Option parsing

    /// <summary>
    /// The duplicate check is by CommandOption, not by flag text, so /i and /il, which share one
    /// key, count as duplicates of each other.
    /// </summary>
    private static void ValidateDuplicateArguments(string action, string value, IDictionary<CommandOption, string> parsedArgs)
    {
        // ParseArgument throws ArgumentException for an unknown flag before the duplicate check
        // runs.
        CommandOption argument = ParseArgument(action);
        if (parsedArgs.ContainsKey(argument))
        {
            throw new DuplicateNameException(string.Format(Strings.ResourceText02, argument));
        }

        // Runs only after the ContainsKey check, so Add never meets an existing key.
        parsedArgs.Add(argument, value);
    }

    /// <summary>
    /// Pairs each flag with the value after it, keyed by the option the flag fills.
    /// </summary>
    /// <param name="logger">ILogging</param>
    /// <param name="args">Array with all the input parameters</param>
    /// <returns>Returns a dictionary with all the parseable arguments (arguments and values are stored in a dictionary for easy lookup purpose, 
    /// as argument - value pair)</returns>
    private Dictionary<CommandOption, string> ParseLowerCasedArguments(ILogging logger, string[] args)
    {
        Dictionary<CommandOption, string> parsedArgs = new Dictionary<CommandOption, string>();
        try
        {
            // Steps by two; Parse has already ensured an even length, so index + 1 is always in
            // range.
            for (int index = 0; index < args.Length; index += 2)
            {
                string action = args[index];
                string value = args[index + 1];
                ValidateDuplicateArguments(action, value, parsedArgs);
            }
        }
        catch (DuplicateNameException exception)
        {
            // The first duplicate ends the loop. Pairs before it stay in parsedArgs and later ones
            // are dropped, so "/v info /v error /c yes" keeps only Verbosity=info and never reads
            // /c.
            logger.Error(exception.Message, null);
            HasDuplicateArgument = true;
        }
        catch (ArgumentException exception)
        {
            // An unknown flag stops the loop the same way; if "/x 1" is the first pair, the
            // dictionary stays empty and every later step finds nothing.
            logger.Error(exception.Message, null);
            HasParseError = true;
        }
        // A partial dictionary is returned even after an error, and the later parse steps still
        // run on it.
        return parsedArgs;
    }

    /// <summary>
    /// Maps a lowercased flag to the key the later steps look up. Keys are only handles shared with
    /// the reading step: /s is stored under Protocol and read by ParseFeatureFile, and /f under
    /// FeatureFile for ParseSchedulerFile. Changing a key here means changing its reader too.
    /// </summary>
    private static CommandOption ParseArgument(string flag)
    {
        switch (flag)
        {
            case FLAG_FEATURE_FILE:
                return CommandOption.Protocol;

            case FLAG_WORKFLOW_CONFIGURATION_FILE:
                return CommandOption.Interface;

            case FLAG_SUPPORTED_DEVICES_FILE:
                return CommandOption.Address;

            case FLAG_INTERFACE:
            // Both flags share one key, so either one sets SelectedCommType and IsInteractive, and
            // giving both is a duplicate.
            case FLAG_GET_AVAILABLE_COMMUNICATION_INTERFACES:
                return CommandOption.CommType;

            case FLAG_VERBOSITY:
                return CommandOption.Verbosity;

            case FLAG_CONTINUE_ON_WARNINGS:
                return CommandOption.ContinueOnWarnings;

            case FLAG_SCHEDULER_FILE:
                return CommandOption.FeatureFile;

            case FLAG_LABEL_DATA_LOCATION:
                return CommandOption.WorkflowFile;

            case FLAG_INCLUDE_UNIQUE_ID_OF_DEVICE_IN_LABEL_DATA:
                return CommandOption.IdentifyOnly;

            case FLAG_CTC_SERIALIZE_VIEWMODELS:
                return CommandOption.LabelDataFile;

            case FLAG_PROTOCOL:
                return CommandOption.ProtocolCommType;

            case FLAG_COMMUNICATION_ADDRESS:
                return CommandOption.CommAddress;

            case FLAG_COMMUNICATION_INTERFACE:
                return CommandOption.CommunicationInterfaceId;

            case FLAG_DATALOGGING_FILE_LOCATION:
                return CommandOption.DataLoggingFile;

            case FLAG_DATALOGGING_GENERATION_FREQUENCY:
                return CommandOption.DataLoggingFrequency;

            case FLAG_DATALOGGING_READ_DEVICE_PROPERTIES:
                return CommandOption.DataLoggingFileFlag;

            case FLAG_SCHEDULE_OUTPUT_TO_CONSOLE:
                return CommandOption.DataLoggingFileGeneration;

            case FLAG_IDENTIFY_ONLY:
                return CommandOption.DataLoggingReadDeviceProperties;

            default:
                throw new ArgumentException(string.Format(Strings.ResourceText03, flag));
        }
    }

    /// <summary>
    /// Requires an exact match on the lowercased value; "/V Error" gives Verbosity.Error, while
    /// "debug" throws ArgumentException, which ParseCommonArguments logs.
    /// </summary>
    private static Verbosity ParseVerbosity(string verbosity)
    {
        switch (verbosity)
        {
            case VERBOSITY_INFO:
                return Verbosity.Info;

            case VERBOSITY_WARNING:
                return Verbosity.Warning;

            case VERBOSITY_ERROR:
                return Verbosity.Error;

            case VERBOSITY_FATAL:
                return Verbosity.Fatal;
            default:
                throw new ArgumentException(string.Format(Strings.ResourceText48, verbosity));
        }
    }

    /// <summary>
    /// Compares against two resource strings; any other value throws ArgumentException, which
    /// ParseCommonArguments catches and records in HasParseError.
    /// </summary>
    private static bool ParseContinueOnWarnings(string continueOnWarnings)
    {
        if (continueOnWarnings == Strings.ResourceText06)
        {
            return true;
        }

        if (continueOnWarnings == Strings.ResourceText15)
        {
            return false;
        }

        throw new ArgumentException(string.Format(Strings.ResourceText19, continueOnWarnings));
    }

    /// <summary>
    /// Returns CommType.None for any unknown value instead of throwing. Callers find out through
    /// HasCommType or IsPortListProtocolKnown rather than through HasParseError.
    /// </summary>
    private static CommType ParseProtocol(string selectedProtocol)
    {
        switch (selectedProtocol)
        {
            case PROTOCOL_DALI:
                return CommType.Dali;
            case PROTOCOL_NFC:
                return CommType.Nfc;
            default:
                return CommType.None;
        }
    }

    /// <summary>
    /// Zero is even, so an empty array passes and Parse returns true with every reset property at
    /// its default.
    /// </summary>
    private static bool IsEven(int i)
    {
        return i % 2 == 0;
    }

    /// <summary>
    /// An unknown value throws ArgumentException; ParseDataLogging catches it and keeps the
    /// PerDevice default.
    /// </summary>
    private static DataLoggingFileGenerationFrequency ParseDataLoggingGenerationFrequency(string frequency)
    {
        switch (frequency)
        {
            case DATALOGGING_GENERATION_FREQUENCY_DEVICE:
                return DataLoggingFileGenerationFrequency.PerDevice;
            case DATALOGGING_GENERATION_FREQUENCY_DAY:
                return DataLoggingFileGenerationFrequency.PerDay;
            case DATALOGGING_GENERATION_FREQUENCY_WEEK:
                return DataLoggingFileGenerationFrequency.PerWeek;
            case DATALOGGING_GENERATION_FREQUENCY_MONTH:
                return DataLoggingFileGenerationFrequency.PerMonth;
            default:
                throw new ArgumentException(string.Format(Strings.ResourceText47, frequency));
        }
    }

    private void CheckDiscouragedCombinations(string[] lowerCasedArguments, ILogging logger)
    {
        // Each pair the builder returns is logged as one warning naming both flags.
        ArgumentPairBuilder pairBuilder = new ArgumentPairBuilder(new ArgumentFactory());
        Dictionary<IArgument, IArgument> discouragedPairs = new Dictionary<IArgument, IArgument>();
        try
        {
            discouragedPairs = pairBuilder.BuildArgumentPairs(lowerCasedArguments);
            foreach (KeyValuePair<IArgument, IArgument> discouragedPair in discouragedPairs)
            {
                logger.Warning(string.Format(Strings.ResourceText34, discouragedPair.Key.Flag, discouragedPair.Value.Flag));
            }
        }
        catch (Exception exception)
        {
            // Any exception type is caught here and logged as an error, but HasParseError is not
            // set; only HasArgumentConflicts below reflects this step.
            logger.Error(exception.Message, null);
        }
        // When BuildArgumentPairs throws, discouragedPairs is still the empty dictionary
        // created above, so this line still runs and gives a value.
        HasArgumentConflicts = discouragedPairs.Any();
    }

    private void ParseCommonArguments(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        // A switch on a bool with case true and default behaves like a plain if on the key being
        // present.
        switch (parsedArgs.ContainsKey(CommandOption.Verbosity))
        {
            case true:
                try
                {
                    LogVerbosity = ParseVerbosity(parsedArgs[CommandOption.Verbosity]);
                    ShowHelp = true;
                }
                catch (ArgumentException exception)
                {
                    // After a bad /v value, LogVerbosity keeps its value from before this call,
                    // because Parse does not reset it.
                    logger.Error(exception.Message, null);
                    HasParseError = true;
                }
                break;

            default:
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.ContinueOnWarnings))
        {
            case true:
                try
                {
                    ContinueOnWarnings = ParseContinueOnWarnings(parsedArgs[CommandOption.ContinueOnWarnings]);
                }
                catch (ArgumentException exception)
                {
                    // After a bad /c value, ContinueOnWarnings stays false from the reset.
                    logger.Error(exception.Message, null);
                    HasParseError = true;
                }
                break;

            default:
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.Interface))
        {
            case true:
                // Empty values are stored as given here. HasWorkflowConfigurationFile depends only
                // on the flag being present.
                WorkflowConfigurationFile = parsedArgs[CommandOption.Interface];
                HasWorkflowConfigurationFile = true;
                break;

            default:
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.Address))
        {
            case false:
                break;

            default:
                // /so is stored under the Address key; an empty value still sets
                // HasSupportedDevicesFile to true.
                SupportedDevicesFile = parsedArgs[CommandOption.Address];
                HasSupportedDevicesFile = true;
                break;
        }
    }

    private void ParseFeatureFile(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.Protocol))
        {
            case false:
                break;

            default:
                // Reads /s, which ParseArgument stored under Protocol; an empty value still sets
                // HasFeatureFile.
                FeatureFile = parsedArgs[CommandOption.Protocol];
                HasFeatureFile = true;
                break;
        }
    }

    private void ParseCommunication(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.CommType))
        {
            case false:
                break;

            default:
                // "d" gives Dali and "s" gives Nfc. For "/i x" the result is None and HasCommType
                // is false, yet IsInteractive is still set to true.
                SelectedCommType = ParseProtocol(parsedArgs[CommandOption.CommType]);
                HasCommType = SelectedCommType == CommType.Dali || SelectedCommType == CommType.Nfc;
                IsInteractive = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.ProtocolCommType))
        {
            case false:
                break;

            default:
                PortListCommType = ParseProtocol(parsedArgs[CommandOption.ProtocolCommType]);
                // Both Dali and Nfc set IsPortListProtocolKnown. Only CommType.None leaves it false.
                IsPortListProtocolKnown = PortListCommType == CommType.Dali || PortListCommType == CommType.Nfc;
                // Set even for an unknown protocol, so callers check IsPortListProtocolKnown
                // before using PortListCommType.
                IsPortListRequested = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.CommAddress))
        {
            case false:
                break;

            default:
                // The /addr value is stored as given after lowercasing, with no format check.
                CommAddress = parsedArgs[CommandOption.CommAddress];
                HasCommAddress = true;
                break;
        }
    }

    private void ParseSchedulerFile(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        switch (parsedArgs.ContainsKey(CommandOption.FeatureFile))
        {
            case false:
                break;

            default:
                // Reads /f, which ParseArgument stored under the FeatureFile key.
                SchedulerFile = parsedArgs[CommandOption.FeatureFile];
                HasSchedulerFile = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingFileGeneration))
        {
            case false:
                break;

            default:
                // True only when the value equals ParametersStrings.yes; any other value,
                // including a misspelling, gives false with no error. The input was already
                // lowercased invariantly before this extra ToLower.
                ScheduleOutputToConsole = parsedArgs[CommandOption.DataLoggingFileGeneration].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                if (!HasSchedulerFile)
                {
                    // This only warns. The /lu setting is kept even when no scheduler file was
                    // given.
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_SCHEDULE_OUTPUT_TO_CONSOLE, FLAG_SCHEDULER_FILE));
                }
                break;
        }
    }

    private void ParseLabelDataLocation(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        switch (parsedArgs.ContainsKey(CommandOption.WorkflowFile))
        {
            case false:
                break;

            default:
                LabelDataLocation = parsedArgs[CommandOption.WorkflowFile];
                // An empty /w value still stores LabelDataLocation, but HasLabelDataLocation stays
                // false. The /identifyonly check below then warns.
                if (!string.IsNullOrEmpty(LabelDataLocation))
                {
                    HasLabelDataLocation = true;
                }
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.IdentifyOnly))
        {
            case false:
                break;

            default:
                // Must run after the /w block above, because the warning below depends on
                // HasLabelDataLocation. Any value other than ParametersStrings.yes gives false
                // silently.
                IncludeUniqueIdOfDevice = parsedArgs[CommandOption.IdentifyOnly].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                if (!HasLabelDataLocation)
                {
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_INCLUDE_UNIQUE_ID_OF_DEVICE_IN_LABEL_DATA, FLAG_LABEL_DATA_LOCATION));
                }
                break;
        }
    }

    /// <summary>
    /// Reads /dldp, which ParseArgument stored under the DataLoggingReadDeviceProperties key, and
    /// sets IdentifyOnly from it.
    /// </summary>
    private void ParseIdentifyOnly(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingReadDeviceProperties))
        {
            case false:
                break;

            default:
                // Set whenever the flag is present, so "/dldp no" gives HasIdentifyOnly true and
                // IdentifyOnly false.
                HasIdentifyOnly = true;
                IdentifyOnly = parsedArgs[CommandOption.DataLoggingReadDeviceProperties].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                break;
        }
    }

    private void ParseCityTouchOutputAndInterfaceId(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.LabelDataFile))
        {
            case false:
                break;

            default:
                // Reads /l, which ParseArgument stored under the LabelDataFile key; an empty value
                // still sets HasCityTouchViewmodelsFile.
                CityTouchViewmodelsFile = parsedArgs[CommandOption.LabelDataFile];
                HasCityTouchViewmodelsFile = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.CommunicationInterfaceId))
        {
            case false:
                break;

            default:
                // "7" gives 7, while "300" or "abc" fails silently: nothing is logged,
                // HasParseError is unchanged and HasCommunicationInterfaceId stays false.
                if (byte.TryParse(parsedArgs[CommandOption.CommunicationInterfaceId], out byte interfaceId))
                {
                    CommunicationInterfaceId = interfaceId;
                    HasCommunicationInterfaceId = true;
                }
                break;
        }
    }

    private void ParseDataLogging(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingFile))
        {
            case false:
                break;

            default:
                DataLoggingFile = parsedArgs[CommandOption.DataLoggingFile];
                // An empty /dll value stores the empty string but leaves DataLoggingEnabled false,
                // so /dlf and /ctc below will warn.
                if (!string.IsNullOrEmpty(DataLoggingFile))
                {
                    DataLoggingEnabled = true;
                }
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingFrequency))
        {
            case false:
                break;

            default:
                try
                {
                    // On an invalid frequency, DataLoggingFrequency keeps its reset default of
                    // PerDevice.
                    DataLoggingFrequency = ParseDataLoggingGenerationFrequency(parsedArgs[CommandOption.DataLoggingFrequency]);
                }
                catch (ArgumentException exception)
                {
                    logger.Error(exception.Message, null);
                    HasParseError = true;
                }
                // The warning does not depend on whether parsing succeeded: "/dlf day" without
                // /dll still sets PerDay and warns.
                if (!DataLoggingEnabled)
                {
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_DATALOGGING_GENERATION_FREQUENCY, FLAG_DATALOGGING_FILE_LOCATION));
                }
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingFileFlag))
        {
            case false:
                break;

            default:
                // Reads /ctc, which ParseArgument stored under DataLoggingFileFlag; as with /lu,
                // only ParametersStrings.yes gives true.
                DataLoggingReadDeviceProperties = parsedArgs[CommandOption.DataLoggingFileFlag].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                if (!DataLoggingEnabled)
                {
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_DATALOGGING_READ_DEVICE_PROPERTIES, FLAG_DATALOGGING_FILE_LOCATION));
                }
                break;
        }
    }
    #endregion //Option parsing
}
