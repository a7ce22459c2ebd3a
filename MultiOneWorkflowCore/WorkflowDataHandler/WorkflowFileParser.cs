/*
 * Reads a workflow settings file of key=value lines into a dictionary, then applies the known keys
 * to the inherited option properties. Parse clears the dictionary, fills it through
 * ParseFileContents and ParseLine, runs ValidateCommTypeFields, then TakeKnownFields removes each
 * recognised key as it applies it, and ThrowErrorIfExtraFields rejects whatever is left. File
 * access failures surface as WorkflowFileParserException; malformed lines, bad booleans and
 * leftover keys surface as ArgumentException.
 */
using CommLayerInterface;
using Languages;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Resources = Languages.Resources.WorkflowStrings;

namespace WorkflowDataHandler
{
    public partial class WorkflowFileParser : WorkflowFileParserBase
    {
        /// <summary>
        /// Keys are matched after ParseLine has lowercased each line, so these constants must stay
        /// lowercase to ever be found.
        /// </summary>
        private const string VERIFY = "daliverify";
        private const string IDENTIFY_ALWAYS = "daliidentifyalways";
        private const string MULTIPLE_DEVICE_CONFIGURING = "dalimultidevice";
        private const string COMMISSION_ALL = "dalicommissionall";
        private const string CHECK_DEVICE_MODEL = "checkdevicemodel";
        private const string DALI_FACTORY_NEW = "dalifactorynew";
        private const string ECO_FACTORYLINK_OUTPUT_LOCATION = "ecofactorylinkoutputlocation";
        private const string CHECK_DEVICE_PRESENT = "dalicheckdevicepresent";

        /// <summary>
        /// Boolean values are compared exactly against these words; because the whole line is
        /// lowercased first, "True" or "TRUE" in the file also match.
        /// </summary>
        private const string TRUE = "true";
        private const string FALSE = "false";
        private const string VERSION = "fileversion";
        private const char LINE_DIVIDER = '=';
        private const char COMMENT = '#';

        /// <summary>
        /// Holds the keys not yet handled for the current file; it is emptied as fields are
        /// consumed, so any entry left at the end is an unknown key.
        /// </summary>
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        protected override void Parse(string fileLocation, CommType commType)
        {
            // A null or empty location skips parsing entirely, leaving the defaults set by
            // ParseWorkflowFile in place.
            if (!string.IsNullOrEmpty(fileLocation))
            {
                // Clearing matters when the instance is reused: otherwise keys from an earlier
                // file would still be present and Dictionary.Add would throw on the repeated key.
                _settings.Clear();
                // Reading must come first: the comm-type check and TakeKnownFields consume entries
                // from the settings dictionary, and anything still left afterwards is rejected.
                ParseFileContents(fileLocation);
                ValidateCommTypeFields(commType);
                TakeKnownFields();
            }
        }

        private void TakeKnownFields()
        {
            // The version key is discarded without checking its value, just so it is not counted
            // as an extra field.
            if (_settings.ContainsKey(VERSION))
            {
                _settings.Remove(VERSION);
            }

            if (_settings.ContainsKey(VERIFY))
            {
                WriteAndVerify = StringToBool(_settings[VERIFY]);
                _settings.Remove(VERIFY);
            }

            if (_settings.ContainsKey(IDENTIFY_ALWAYS))
            {
                IdentifyAlways = StringToBool(_settings[IDENTIFY_ALWAYS]);
                _settings.Remove(IDENTIFY_ALWAYS);
            }

            if (_settings.ContainsKey(MULTIPLE_DEVICE_CONFIGURING))
            {
                MultipleDeviceConfiguring = StringToBool(_settings[MULTIPLE_DEVICE_CONFIGURING]);
                _settings.Remove(MULTIPLE_DEVICE_CONFIGURING);
            }

            if (_settings.ContainsKey(COMMISSION_ALL))
            {
                CommissionAll = StringToBool(_settings[COMMISSION_ALL]);
                _settings.Remove(COMMISSION_ALL);
            }

            if (_settings.ContainsKey(CHECK_DEVICE_MODEL))
            {
                CheckDeviceModel = StringToBool(_settings[CHECK_DEVICE_MODEL]);
                _settings.Remove(CHECK_DEVICE_MODEL);
            }

            if (_settings.ContainsKey(DALI_FACTORY_NEW))
            {
                DaliFactoryNew = StringToBool(_settings[DALI_FACTORY_NEW]);
                _settings.Remove(DALI_FACTORY_NEW);
            }

            // The presence of this key alone enables the feature, whatever its value; the value is
            // stored as the output location and has already been lowercased by ParseLine.
            if (_settings.ContainsKey(ECO_FACTORYLINK_OUTPUT_LOCATION))
            {
                EcoFactoryLinkEnabled = true;
                EcoFactoryLinkOutputLocation = _settings[ECO_FACTORYLINK_OUTPUT_LOCATION];
                _settings.Remove(ECO_FACTORYLINK_OUTPUT_LOCATION);
            }

            if (_settings.ContainsKey(CHECK_DEVICE_PRESENT))
            {
                CheckDevicePresent= StringToBool(_settings[CHECK_DEVICE_PRESENT]);
                _settings.Remove(CHECK_DEVICE_PRESENT);
            }

            ThrowErrorIfExtraFields();
        }

        private void ThrowErrorIfExtraFields()
        {
            if (_settings.Count > 0)
            {
                StringBuilder extraFields = new StringBuilder(string.Empty);
                foreach (KeyValuePair<string, string> setting in _settings)
                {
                    extraFields.Append(string.Format("{0} = {1}{2}", setting.Key, setting.Value, Environment.NewLine));
                }
                throw new ArgumentException(string.Format(Resources.WorkflowFileParser_TooManyFieldsInFile, extraFields));
            }
        }

        private bool StringToBool(string value)
        {
            // Any value other than the two exact words, such as "yes" or "1", throws instead of
            // falling back to a default.
            if (value == TRUE)
            {
                return true;
            }

            if (value == FALSE)
            {
                return false;
            }
            else
            {
                throw new ArgumentException(string.Format(Resources.WorkflowFileParser_InvalidArguments, value));
            }
        }

        private void ParseFileContents(string fileLocation)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(fileLocation);
                string line;
                // An ArgumentException from ParseLine is not caught below, so it propagates
                // unwrapped, while finally still closes the reader.
                while ((line = reader.ReadLine()) != null)
                {
                    ParseLine(line);
                }
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // they must be caught before the general IOException handler to get their own
                // messages.
                throw new WorkflowFileParserException(string.Format(Resources.WorkflowFileParser_WorkflowFileNotFound.PrefixWithErrorNumber(), fileLocation), ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new WorkflowFileParserException(string.Format(Resources.WorkflowFileParser_WorkflowFilePathNotFound.PrefixWithErrorNumber(), fileLocation), ex);
            }
            catch (IOException ex)
            {
                throw new WorkflowFileParserException(string.Format(Resources.WorkflowCore_WorkflowFileCouldNotBeParsed.PrefixWithErrorNumber(), fileLocation), ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private void ParseLine(string line)
        {
            string value = null;

            line = line.ToLower(CultureInfo.InvariantCulture);

            // Leading '=' characters are dropped, so "==key=value" parses as "key=value", and a
            // line made only of '=' becomes empty and is skipped.
            line = line.TrimStart(new char[] { LINE_DIVIDER });
            // A comment marker counts only in the first position: "  #note" is not a comment, has
            // no '=', and is rejected below.
            if (string.IsNullOrEmpty(line) || line[0] == COMMENT)
            {
                return;
            }

            var lineSegments = line.Split(LINE_DIVIDER);
            // Exactly one '=' is allowed: "a=b=c" splits into three segments and throws, and so
            // does a line with no '=' at all.
            if (lineSegments.Length != 2)
            {
                throw new ArgumentException(string.Format(Resources.WorkflowFileParser_InvalidLineInFile, line));
            }

            // Both sides are trimmed, so spaces around '=' are ignored and "verify = true" equals
            // "verify=true"; a key repeated in the file makes Dictionary.Add throw
            // ArgumentException.
            var key = lineSegments[0].Trim();
            if (!string.IsNullOrEmpty(key))
            {
                value = lineSegments[1].Trim();
            }

            //Check that both the config parameter and its value are not empty
            if ((string.IsNullOrEmpty(key)) ||
                (string.IsNullOrEmpty(value)))
            {
                throw new ArgumentException(string.Format(Resources.WorkflowFileParser_InvalidParameterInFile, line));
            }
            else
            {
                // Add parameter into key value pair.
                _settings.Add(key, value);
            }
        }
    }
}
