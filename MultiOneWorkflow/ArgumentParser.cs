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
    private const string VERBOSITY_INFO = "info";
    private const string VERBOSITY_WARNING = "warning";
    private const string VERBOSITY_ERROR = "error";
    private const string VERBOSITY_FATAL = "fatal";

    private const string FLAG_FEATURE_FILE = "/f";
    private const string FLAG_PROTOCOL = "/p";
    private const string FLAG_INTERFACE = "/i";
    private const string FLAG_VERBOSITY = "/v";
    private const string FLAG_WORKFLOW_FILE = "/w";
    private const string FLAG_CONTINUE_ON_WARNINGS = "/c";
    private const string FLAG_SCHEDULER = "/s";
    private const string FLAG_SUPPORTED_DEVICES_FILE = "/d";
    private const string FLAG_GENERATE_AND_EXPORT_LABEL_DATA = "/l";
    private const string FLAG_INCLUDE_UNIQUE_ID_OF_DEVICE_IN_LABEL_DATA = "/lu";
    private const string FLAG_GET_AVAILABLE_COMMUNICATION_INTERFACES = "/il";
    private const string FLAG_COMMUNICATION_INTERFACE = "/id";
    private const string FLAG_COMMUNICATION_ADDRESS = "/addr";
    private const string FLAG_DATALOGGING_FILE_LOCATION = "/dll";
    private const string FLAG_DATALOGGING_GENERATION_FREQUENCY = "/dlf";
    private const string FLAG_DATALOGGING_READ_DEVICE_PROPERTIES = "/dldp";

    private const string PROTOCOL_DALI = "d";
    private const string PROTOCOL_NFC = "s";

    private const string DATALOGGING_GENERATION_FREQUENCY_DEVICE = "device";
    private const string DATALOGGING_GENERATION_FREQUENCY_DAY = "day";
    private const string DATALOGGING_GENERATION_FREQUENCY_WEEK = "week";
    private const string DATALOGGING_GENERATION_FREQUENCY_MONTH = "month";

    private const string FLAG_SELECTED_DEVICE_INFO = "/identifyonly";
    private const string FLAG_CTC_SERIALIZE_VIEWMODELS = "/ctc";

    internal const string PARAMETER_ALL = "all";

    private const string PRINT_SCHEDULER_OUTPUT_TO_CONSOLE = "/so";

    internal bool ShowHelp { get; private set; }
    internal Verbosity LogVerbosity { get; private set; }
    internal bool HasProtocol { get; private set; }
    internal string Protocol { get; private set; }
    internal bool HasAddress { get; private set; }
    internal string Address { get; private set; }
    internal bool HasInterface { get; private set; }
    internal string Interface { get; private set; }
    internal bool IsInteractive { get; private set; }
    internal bool HasCommType { get; private set; }
    internal CommType SelectedCommType { get; private set; }
    internal bool HasFeatureFile { get; private set; }
    internal string FeatureFile { get; private set; }
    internal bool HasWorkflowFile { get; private set; }
    internal string WorkflowFile { get; private set; }
    internal bool IsDefaultCommType { get; private set; }
    internal bool UsesDaliProtocol { get; private set; }
    internal CommType ProtocolCommType { get; private set; }
    internal bool HasCommAddress { get; private set; }
    internal string CommAddress { get; private set; }
    internal string LabelDataFile { get; private set; }
    internal bool HasLabelDataFile { get; private set; }
    internal bool HasCommunicationInterfaceId { get; private set; }
    internal byte? CommunicationInterfaceId { get; private set; }
    internal bool IdentifyOnly { get; private set; }
    internal bool ContinueOnWarnings { get; private set; }
    internal bool DataLoggingEnabled { get; private set; }
    internal string DataLoggingFile { get; private set; }
    internal DataLoggingFileGenerationFrequency DataLoggingFrequency { get; private set; }
    internal bool HasDataLoggingFile { get; private set; }
    internal bool HasDataLoggingFileGeneration { get; private set; }
    internal bool HasDataLoggingReadDeviceProperties { get; private set; }
    internal bool DataLoggingReadDeviceProperties { get; private set; }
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
        // LogVerbosity, Protocol, Address, Interface, the file names, IdentifyOnly,
        // UsesDaliProtocol, HasCommType, CommunicationInterfaceId and
        // DataLoggingReadDeviceProperties are not reset and keep their earlier values.
        ShowHelp = false;
        HasProtocol = false;
        HasInterface = false;
        HasFeatureFile = false;
        IsInteractive = false;
        SelectedCommType = CommType.Dali;
        HasAddress = false;
        HasWorkflowFile = false;
        HasLabelDataFile = false;
        IsDefaultCommType = false;
        ProtocolCommType = CommType.Dali;
        HasCommAddress = false;
        ContinueOnWarnings = false;
        HasCommunicationInterfaceId = false;
        DataLoggingEnabled = false;
        DataLoggingFrequency = DataLoggingFileGenerationFrequency.PerDevice;
        HasDataLoggingFile = false;
        HasDataLoggingFileGeneration = false;
        HasDataLoggingReadDeviceProperties = false;
        HasArgumentConflicts = false;
        HasDuplicateArgument = false;
        HasParseError = false;

        // The null check comes after the resets so that a rejected call still leaves every flag
        // false.
        if (args == null)
        {
            throw new ArgumentNullException(Strings.ResourceText01);
        }

        //1 The arguments must come as flag - value pairs
        if (!IsEven(args.Length))
        {
            return false;
        }

        //2 Parse the LowerCase version of the arguments received as input
        string[] lowerCasedArguments = GenerateLowerCasedArguments(args);

        //3 It is safe to parse the rest of the arguments
        Dictionary<CommandOption, string> parsedArgs = ParseLowerCasedArguments(logger, lowerCasedArguments);

        // Runs a second, separate pairing pass over the same lower-cased array. Its conflicts are
        // only logged as warnings and summarised in HasArgumentConflicts, and they never stop the
        // later steps.
        ParseWithoutLambda(lowerCasedArguments, logger);
        ParseCommonArguments(parsedArgs, logger);
        // Each step below reads only parsedArgs, except the presence warnings. Those read flags
        // set by earlier steps, so ParseFeatureFile must run before its /lu check,
        // ParseWorkflowFile before /identifyonly, and the /dll handling before /dlf and /ctc.
        ParseReadDeviceProperties(parsedArgs);
        ParseProtocol(parsedArgs);
        ParseCommunication(parsedArgs);
        ParseFeatureFile(parsedArgs, logger);
        ParseWorkflowFile(parsedArgs, logger);
        ParseLabelData(parsedArgs);
        ParseDataLogging(parsedArgs, logger);

        return true;
    }

    private static string[] GenerateLowerCasedArguments(string[] args)
    {
        string[] lowerCasedArguments = args;
        // ToLowerInvariant makes flag matching independent of the current culture. A null element
        // in args throws NullReferenceException here.
        return Array.ConvertAll(lowerCasedArguments, input => input.ToLowerInvariant());
    }

    #region MethodsRefactor

    /// <summary>
    /// Throws DuplicateNameException when the option is already present and ArgumentException when
    /// the flag is unknown. In either case the dictionary is left as it was.
    /// </summary>
    private static void ValidateDuplicateArguments(string action, string value, IDictionary<CommandOption, string> parsedArgs)
    {
        // Two different flags can map to the same CommandOption: /i and /il both become CommType.
        // Giving both counts as a duplicate, even though the flag text differs.
        CommandOption argument = ParseArgument(action);
        // Only the first value given for an option is kept. A repeat throws instead of overwriting
        // it.
        if (parsedArgs.ContainsKey(argument))
        {
            throw new DuplicateNameException(string.Format(Strings.ResourceText02, argument));
        }

        parsedArgs.Add(argument, value);
    }

    /// <summary>
    /// ParseLowerCaseArguments.
    /// </summary>
    /// <param name="logger">ILogging</param>
    /// <param name="args">Array with all the input parameters</param>
    /// <returns>Returns a dictionary with all the parseable arguments (arguments and values are stored in a dictionary for easy lookup purpose, 
    /// as argument - value pair)</returns>
    private Dictionary<CommandOption, string> ParseLowerCasedArguments(ILogging logger, string[] args)
    {
        // Options are keyed by CommandOption, so a lookup never depends on which alias or spelling
        // of a flag was given.
        Dictionary<CommandOption, string> parsedArgs = new Dictionary<CommandOption, string>();
        try
        {
            // Flags sit at even indexes and their values at the following odd index. Parse has
            // already rejected an odd count, so index + 1 stays in range. Example: "/f a.xml /v
            // info" gives the pairs (/f, a.xml) and (/v, info).
            for (int index = 0; index < args.Length; index += 2)
            {
                string action = args[index];
                string value = args[index + 1];
                // Adds the pair to parsedArgs, or throws when the flag is unknown or its option
                // was already added.
                ValidateDuplicateArguments(action, value, parsedArgs);
            }
        }
        catch (DuplicateNameException exception)
        {
            logger.Error(exception.Message, null);
            HasDuplicateArgument = true;
        }
        catch (ArgumentException exception)
        {
            logger.Error(exception.Message, null);
            HasParseError = true;
        }
        return parsedArgs;
    }

    /// <summary>
    /// Maps an already lower-cased flag to the option it fills. Several flags feed options whose
    /// names differ from the flag constant: /s feeds Protocol, /d feeds Interface, /so feeds
    /// Address, /ctc feeds DataLoggingFileFlag and /lu feeds DataLoggingFileGeneration. The Parse*
    /// methods read options by CommandOption, so changing a case here changes which property a flag
    /// sets.
    /// </summary>
    private static CommandOption ParseArgument(string flag)
    {
        switch (flag)
        {
            case FLAG_SCHEDULER:
                return CommandOption.Protocol;

            case FLAG_SUPPORTED_DEVICES_FILE:
                return CommandOption.Interface;

            case PRINT_SCHEDULER_OUTPUT_TO_CONSOLE:
                return CommandOption.Address;

            case FLAG_INTERFACE:
            case FLAG_GET_AVAILABLE_COMMUNICATION_INTERFACES:
                return CommandOption.CommType;

            case FLAG_VERBOSITY:
                return CommandOption.Verbosity;

            case FLAG_CONTINUE_ON_WARNINGS:
                return CommandOption.ContinueOnWarnings;

            case FLAG_FEATURE_FILE:
                return CommandOption.FeatureFile;

            case FLAG_WORKFLOW_FILE:
                return CommandOption.WorkflowFile;

            case FLAG_SELECTED_DEVICE_INFO:
                return CommandOption.IdentifyOnly;

            case FLAG_GENERATE_AND_EXPORT_LABEL_DATA:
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

            case FLAG_CTC_SERIALIZE_VIEWMODELS:
                return CommandOption.DataLoggingFileFlag;

            case FLAG_INCLUDE_UNIQUE_ID_OF_DEVICE_IN_LABEL_DATA:
                return CommandOption.DataLoggingFileGeneration;

            case FLAG_DATALOGGING_READ_DEVICE_PROPERTIES:
                return CommandOption.DataLoggingReadDeviceProperties;

            // Any flag not listed, including one that only differs by a missing slash, ends pair
            // parsing through the ArgumentException catch.
            default:
                throw new ArgumentException(string.Format(Strings.ResourceText03, flag));
        }
    }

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

    private static bool ParseContinueOnWarnings(string continueOnWarnings)
    {
        // The value is compared with the resource strings exactly as given. Because the argument
        // is already lower-cased, those strings only match if they are lower case themselves.
        if (continueOnWarnings == Strings.ResourceText06)
        {
            return true;
        }

        if (continueOnWarnings == Strings.ResourceText15)
        {
            return false;
        }

        // Any value other than the two accepted strings is reported as a parse error, and
        // ContinueOnWarnings keeps its reset value.
        throw new ArgumentException(string.Format(Strings.ResourceText19, continueOnWarnings));
    }

    /// <summary>
    /// Returns CommType.None for any unknown value instead of throwing. Callers find out through
    /// HasCommType or UsesDaliProtocol rather than through HasParseError.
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

    private static bool IsEven(int i)
    {
        return i % 2 == 0;
    }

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

    private void ParseWithoutLambda(string[] lowerCasedArguments, ILogging logger)
    {
        ArgumentPairBuilder parser = new ArgumentPairBuilder(new ArgumentParser2());
        Dictionary<IArgument, IArgument> duplicatedArguments = new Dictionary<IArgument, IArgument>();
        try
        {
            duplicatedArguments = parser.BuildArgumentPairs(lowerCasedArguments);
            foreach (KeyValuePair<IArgument, IArgument> duplicatedArgument in duplicatedArguments)
            {
                logger.Warning(string.Format(Strings.ResourceText34, duplicatedArgument.Key.Flag, duplicatedArgument.Value.Flag));
            }
        }
        catch (Exception exception)
        {
            logger.Error(exception.Message, null);
        }
        // When BuildArgumentPairs throws, duplicatedArguments is still the empty dictionary
        // created above, so this line still runs and gives a value.
        HasArgumentConflicts = duplicatedArguments.Any();
    }

    private void ParseCommonArguments(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        switch (parsedArgs.ContainsKey(CommandOption.Verbosity))
        {
            case true:
                try
                {
                    // Verbosity and ShowHelp change together, and only when the value is one of
                    // info, warning, error or fatal. An invalid value leaves both untouched and
                    // sets HasParseError.
                    LogVerbosity = ParseVerbosity(parsedArgs[CommandOption.Verbosity]);
                    ShowHelp = true;
                }
                catch (ArgumentException exception)
                {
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
                // Empty values are stored as given here. HasInterface depends only on the flag
                // being present.
                Interface = parsedArgs[CommandOption.Interface];
                HasInterface = true;
                break;

            default:
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.Address))
        {
            case false:
                break;

            default:
                Address = parsedArgs[CommandOption.Address];
                HasAddress = true;
                break;
        }
    }

    private void ParseProtocol(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.Protocol))
        {
            case false:
                break;

            default:
                Protocol = parsedArgs[CommandOption.Protocol];
                HasProtocol = true;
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
                SelectedCommType = ParseProtocol(parsedArgs[CommandOption.CommType]);
                // HasCommType is true only for a recognised protocol, but IsInteractive is set
                // whenever the option is present, even for an unknown value.
                HasCommType = SelectedCommType == CommType.Dali || SelectedCommType == CommType.Nfc;
                IsInteractive = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.ProtocolCommType))
        {
            case false:
                break;

            default:
                ProtocolCommType = ParseProtocol(parsedArgs[CommandOption.ProtocolCommType]);
                // Both Dali and Nfc set UsesDaliProtocol. Only CommType.None leaves it false.
                UsesDaliProtocol = ProtocolCommType == CommType.Dali || ProtocolCommType == CommType.Nfc;
                IsDefaultCommType = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.CommAddress))
        {
            case false:
                break;

            default:
                CommAddress = parsedArgs[CommandOption.CommAddress];
                HasCommAddress = true;
                break;
        }
    }

    private void ParseFeatureFile(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        switch (parsedArgs.ContainsKey(CommandOption.FeatureFile))
        {
            case false:
                break;

            default:
                FeatureFile = parsedArgs[CommandOption.FeatureFile];
                HasFeatureFile = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingFileGeneration))
        {
            case false:
                break;

            default:
                // The value is lower-cased again with the current culture before it is compared
                // with ParametersStrings.yes. Any other value, including a misspelling, yields
                // false without an error.
                HasDataLoggingFileGeneration = parsedArgs[CommandOption.DataLoggingFileGeneration].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                if (!HasFeatureFile)
                {
                    // This only warns. The /lu setting is kept even when no feature file was
                    // given.
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_INCLUDE_UNIQUE_ID_OF_DEVICE_IN_LABEL_DATA, FLAG_FEATURE_FILE));
                }
                break;
        }
    }

    private void ParseWorkflowFile(Dictionary<CommandOption, string> parsedArgs, ILogging logger)
    {
        switch (parsedArgs.ContainsKey(CommandOption.WorkflowFile))
        {
            case false:
                break;

            default:
                WorkflowFile = parsedArgs[CommandOption.WorkflowFile];
                // An empty /w value still stores WorkflowFile, but HasWorkflowFile stays false.
                // The /identifyonly check below then warns.
                if (!string.IsNullOrEmpty(WorkflowFile))
                {
                    HasWorkflowFile = true;
                }
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.IdentifyOnly))
        {
            case false:
                break;

            default:
                IdentifyOnly = parsedArgs[CommandOption.IdentifyOnly].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                if (!HasWorkflowFile)
                {
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_SELECTED_DEVICE_INFO, FLAG_WORKFLOW_FILE));
                }
                break;
        }
    }

    private void ParseReadDeviceProperties(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.DataLoggingReadDeviceProperties))
        {
            case false:
                break;

            default:
                // Presence is recorded separately from the yes/no value, so a "no" given on
                // purpose can be told apart from an absent flag.
                HasDataLoggingReadDeviceProperties = true;
                DataLoggingReadDeviceProperties = parsedArgs[CommandOption.DataLoggingReadDeviceProperties].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                break;
        }
    }

    private void ParseLabelData(Dictionary<CommandOption, string> parsedArgs)
    {
        switch (parsedArgs.ContainsKey(CommandOption.LabelDataFile))
        {
            case false:
                break;

            default:
                LabelDataFile = parsedArgs[CommandOption.LabelDataFile];
                HasLabelDataFile = true;
                break;
        }

        switch (parsedArgs.ContainsKey(CommandOption.CommunicationInterfaceId))
        {
            case false:
                break;

            default:
                // A value outside 0..255 or one that is not a number is skipped silently.
                // HasCommunicationInterfaceId stays false, and no error is logged.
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
                // An empty /dll value leaves data logging disabled, so the /dlf and /ctc checks
                // below warn.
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
                // This check runs even when the frequency failed to parse, so both an error and a
                // warning can be logged for one flag.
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
                HasDataLoggingFile = parsedArgs[CommandOption.DataLoggingFileFlag].ToLower(CultureInfo.CurrentCulture).Equals(ParametersStrings.yes);
                if (!DataLoggingEnabled)
                {
                    logger.Warning(string.Format(Strings.ResourceText35, FLAG_CTC_SERIALIZE_VIEWMODELS, FLAG_DATALOGGING_FILE_LOCATION));
                }
                break;
        }
    }
    #endregion //MethodsRefactor
}
