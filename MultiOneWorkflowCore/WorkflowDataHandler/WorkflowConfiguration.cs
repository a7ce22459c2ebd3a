namespace WorkflowDataHandler
{
    /// <summary>
    /// Settings for a commissioning run. All of these are plain auto-properties with no defaults
    /// set here, so the bools start false and the strings start null.
    /// </summary>
    public class WorkflowConfiguration
    {
        /// <summary>
        /// Is false when somethng goes wrong during configuration steps
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// All mandatory SharePointFields are provided or we only do actions missing some
        /// </summary>
        public bool AllMandatoryFieldsProvided { get; set; }

        /// <summary>
        /// Message of the last failed validation
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Identify always
        /// </summary>
        public bool IdentifyAlways { get; set; }

        /// <summary>
        /// Check device model
        /// </summary>
        public bool CheckDeviceModel { get; set; }

        /// <summary>
        /// Multiple device configuration
        /// </summary>
        public bool MultipleDeviceConfiguring { get; set; }

        /// <summary>
        /// Write and verify
        /// </summary>
        public bool WriteAndVerify { get; set; }

        /// <summary>
        /// Ignore warnings after the first write step
        /// </summary>
        public bool IgnoreWarnings { get; set; }

        /// <summary>
        /// Commission all devices that are not Commissioned
        /// </summary>
        public bool CommissionAll { get; set; }

        /// <summary>
        /// Dali commissioning for factory new devices.
        /// </summary>
        public bool DaliFactoryNew { get; set; }

        /// <summary>
        /// Output location for the Ecosystem Factory Link plugin. This is turned of when the location is null.
        /// </summary>
        public string EcoFactoryLinkOutputLocation { get; set; }

        /// <summary>
        /// Checks if Ecosystem FactoryLink plugin is enabled in PostCommissioning
        /// </summary>
        public bool EcoFactoryLinkEnabled { get; set; }

        /// <summary>
        /// Check if device is present in Manual Dali Config
        /// </summary>
        public bool CheckDevicePresent { get; set; }
    }
}
