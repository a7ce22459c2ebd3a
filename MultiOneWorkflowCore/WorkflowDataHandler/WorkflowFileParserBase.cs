/*
 * Holds the workflow options that a parser fills in. ParseWorkflowFile resets every option to its
 * default and only then calls the subclass's Parse, so values from a previous file never carry
 * over into the next one.
 */
using CommLayerInterface;

namespace WorkflowDataHandler
{
    public abstract class WorkflowFileParserBase
    {
        /// <summary>
        /// Only subclasses assign these while parsing; callers read them after ParseWorkflowFile
        /// returns.
        /// </summary>
        public bool WriteAndVerify    { get; protected set; }
        public bool IdentifyAlways    { get; protected set; }
        public bool MultipleDeviceConfiguring    { get; protected set; }
        public bool CommissionAll    { get; protected set; }
        public bool CheckDeviceModel    { get; protected set; }
        public bool DaliFactoryNew    { get; protected set; }
        public string EcoFactoryLinkOutputLocation    { get; protected set; }
        public bool EcoFactoryLinkEnabled    { get; protected set; }

        public bool CheckDevicePresent { get; protected set; }

        /// <summary>
        /// Publicly settable, unlike the options above, yet SetDefaultValues still resets them at
        /// the start of each parse.
        /// </summary>
        public bool AllMandatoryFieldsProvided    { get; set; }
        public bool LabelDataPrinterEnable    { get; set; }
        public string LabelDataPrinter    { get; set; }
        public string LabelDataLabel    { get; set; }

        public void ParseWorkflowFile(string fileLocation, CommType commType)
        {
            SetDefaultValues();
            Parse(fileLocation, commType);
        }

        private void SetDefaultValues()
        {
            WriteAndVerify = false;
            IdentifyAlways = false;
            DaliFactoryNew = false;
            CommissionAll = false;
            MultipleDeviceConfiguring = false;
            CheckDeviceModel = false;
            EcoFactoryLinkEnabled = false;
            // Strings default to empty rather than null.
            EcoFactoryLinkOutputLocation = string.Empty;
            LabelDataPrinterEnable = false;
            AllMandatoryFieldsProvided = false;
            LabelDataPrinter = string.Empty;
            LabelDataLabel = string.Empty;
            CheckDevicePresent = false;
        }

        protected abstract void Parse(string fileLocation, CommType commType);
    }
}
