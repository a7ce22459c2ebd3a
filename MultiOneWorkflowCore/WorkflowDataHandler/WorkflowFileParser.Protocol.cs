using System;
using CommLayerInterface;
using Resources = Languages.Resources.WorkflowStrings;

namespace WorkflowDataHandler
{
    public partial class WorkflowFileParser
    {
        private const string PROTOCOL = "protocol";

        /// <summary>
        /// A file may name the protocol it was written for; the entry is consumed here, and a file
        /// for another protocol than the one in use is rejected.
        /// </summary>
        private void ValidateCommTypeFields(CommType commType)
        {
            if (_settings.ContainsKey(PROTOCOL))
            {
                if (!string.Equals(_settings[PROTOCOL], commType.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException(string.Format(Resources.WorkflowFileParser_InvalidParameterInFile, PROTOCOL + " = " + _settings[PROTOCOL]));
                }

                _settings.Remove(PROTOCOL);
            }
        }
    }
}
