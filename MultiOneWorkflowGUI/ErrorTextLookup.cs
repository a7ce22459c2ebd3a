/*
 * Maps numeric error codes, given as strings, to localized error messages and optionally fills
 * format placeholders in them. GetErrorText parses the string, checks it against the ErrorCode
 * enum, then looks it up in a static table; GetFormattedErrorText does the same lookup but passes
 * the text through string.Format when parameters are supplied, and otherwise defers to
 * GetErrorText. Both routes pass their final text, whether the mapped message or the raw code
 * string, to Languages.PrefixWithErrorNumber.
 */
using System;
using System.Collections.Generic;
using ActivitiesInterface;
using Languages.Resources;

/// <summary>
/// The table is built once, when the type is first used. Keys in its initializer must be unique: a
/// repeated ErrorCode throws during type initialization and makes every later call fail. Several
/// codes deliberately share one message, such as the two UnableToDiscover entries.
/// </summary>
internal static class ErrorTextLookup
{
    #region Static Fields

    /// <summary>
    /// A dictionary that contains the error text for each error code.
    /// </summary>
    private static readonly Dictionary<ErrorCode, string> _errorTextDictionary =
        new Dictionary<ErrorCode, string>
        {
            // Activities
            { ErrorCode.DL_FINALIZECOMM_FAILED, ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed },
            { ErrorCode.DL_FINALIZECOMM_MULTIONEDIRTYBITSINVALID, ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_MultiOneDirtyBitsInvalid },
            { ErrorCode.DL_IDENTIFYDEVICE_UNABLETODISCOVER_PROTOCOL, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover },
            { ErrorCode.DL_IDENTIFYDEVICE_UNABLETODISCOVER_INTERFACE, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnableToDiscover },
            { ErrorCode.DL_IDENTIFYDEVICE_UNSUPPORTEDDEVICE, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_UnsupportedDevice },
            { ErrorCode.DL_IDENTIFYDEVICE_MULTIPLEDEVICESFOUND, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound },
            { ErrorCode.FH_SETFWFLAGS_MULTIONEDIRTYBITSINVALID, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid },
            { ErrorCode.FH_SETFWFLAGS_RECOVERINGDEVICEFAILED, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_RecoveringDeviceFailed },
            { ErrorCode.FH_WRITEFEATURELIST_NOFEATURES, ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite },
            { ErrorCode.TL_TRACEABILITY_FAILED, ComponentStrings.Traceability_Activity_TraceabilityActivity_Failure },

            // Errors
            { ErrorCode.DL_E_INITIALIZE_COMM, ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure },
            { ErrorCode.FH_E_SETFW_CONNECT, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError },
            { ErrorCode.FH_E_SETFW_COMMERR, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError },
            { ErrorCode.FH_E_VERIFYFL, ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure },

            // Warnings
            { ErrorCode.DL_IDENTIFYDEVICE_WRITEPROTECTEDSUPPORTED, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_SupportsWriteProtectionError },
            { ErrorCode.DL_IDENTIFYDEVICE_NODEVICES, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoSupportedDevices },

            { ErrorCode.FH_INITIALIZEOWPV3_EXCEPTION, ComponentStrings.FeaturesHandler_Activity_HandleOWPActivity_Device_Owp_Initialization_Failed },
            { ErrorCode.FH_WRITEFEATURELIST_NOFEATURES_MOREINFO, ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite },
            { ErrorCode.FH_READWRITEFEATURELIST_WRITEERROR_SINGLE_MOREINFO, ComponentStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure },
            { ErrorCode.FH_READWRITEFEATURELIST_WRITEERROR_MULTI_MOREINFO, ComponentStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure },
            { ErrorCode.FH_VERIFYFL_NOFEATURES_SINGLE, ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_NoFeaturesToVerify },
            { ErrorCode.FH_VERIFYFL_NOFEATURES_MULTI, ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_NoFeaturesToVerify },
            { ErrorCode.DL_IDENTIFYDEVICE_NODEVICE_MOREINFO, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound },
            { ErrorCode.DL_IDENTIFYDEVICE_MANYDEVICES_MOREINFO, ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_MultipleDevicesFound },
            { ErrorCode.FH_SETFWFLAGS_MULTIONEDIRTYBITSINVALID_MOREINFO, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid },

            // Activation
            { ErrorCode.OWFG_ACTIVATION_GENERATELABELIMAGEACTIVITY_LABELCOULDNOTBECREATED, ComponentStrings.GenerateLabelImageActivity_LabelCannotBeCreated },
            { ErrorCode.ACT_VALIDATEDIRECTPRINTERACTIVITY_PRINTERNOTCONNECTED, ComponentStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected },
            { ErrorCode.ACT_PRINTINGACTIVITY_PRINTINGFAILED, ComponentStrings.PrintingActivity_PrintingErrorOccurred },
        };

    #endregion

    #region Methods

    /// <summary>
    /// Gets the error text for the specified error code.
    /// </summary>
    /// <param name="errorCode">The error code.</param>
    /// <returns>The corresponding error text.</returns>
    internal static string GetErrorText(string errorCode)
    {
        // Holds the parsed number that is cast back to ErrorCode for the table lookup.
        int errorCodeInt;
        // Both checks must pass before the cast is used. For example, "abc" or null fails
        // TryParse, and a number with no matching enum member fails IsDefined; either case drops
        // to the fallback below.
        if (int.TryParse(errorCode, out errorCodeInt) && Enum.IsDefined(typeof(ErrorCode), errorCodeInt))
        {
            // A code can be a valid enum member and still have no entry in the table; such codes
            // also reach the fallback.
            if (_errorTextDictionary.ContainsKey((ErrorCode)errorCodeInt))
            {
                // Only mapped codes reach this line, so the text passed in is the localized
                // message rather than the code itself.
                return Languages.Languages.PrefixWithErrorNumber(_errorTextDictionary[(ErrorCode)errorCodeInt]);
            }
        }

        // Fallback for unparsable, undefined or unmapped codes: the caller-supplied string is
        // prefixed as it stands, so the user still sees the code.
        return Languages.Languages.PrefixWithErrorNumber(errorCode);
    }

    /// <summary>
    /// Gets the error text for the specified error code and formats it with the specified params.
    /// </summary>
    /// <param name="errorCode">The error code.</param>
    /// <param name="errorParams">The formatting params.</param>
    /// <returns>The corresponding error text.</returns>
    internal static string GetFormattedErrorText(string errorCode, object[] errorParams)
    {
        // If we do not have any param then return unformatted error text.
        if (ErrorHasParams(errorParams))
        {
            // Same parse-and-validate sequence as GetErrorText, repeated here so that only mapped
            // texts are ever passed to string.Format.
            int errorCodeInt;
            // Unparsable or undefined codes skip formatting entirely and drop through to the
            // GetErrorText call at the end.
            if (int.TryParse(errorCode, out errorCodeInt) && Enum.IsDefined(typeof(ErrorCode), errorCodeInt))
            {
                // Unmapped codes also fall through, so any supplied parameters are silently
                // discarded for them.
                if (_errorTextDictionary.ContainsKey((ErrorCode)errorCodeInt))
                {
                    // Note: Can contain more params then needed, but formatted anyway.
                    return string.Format(Languages.Languages.PrefixWithErrorNumber(_errorTextDictionary[(ErrorCode)errorCodeInt]), errorParams);
                }
            }
        }

        // Reached when there are no parameters or the code is not mapped, yielding the plain
        // prefixed text. With errorParams {"X"} and an unmapped code "42", the result is the same
        // as GetErrorText("42").
        return GetErrorText(errorCode);
    }

    /// <summary>
    /// Determines whether the error has any parameters.
    /// </summary>
    /// <param name="errorParams">The error parameters.</param>
    /// <returns>True if it has error parameters, otherwise false.</returns>
    private static bool ErrorHasParams(object[] errorParams)
    {
        // A null array and an empty array both count as having no parameters, so neither reaches
        // string.Format.
        return errorParams != null && errorParams.Length > 0;
    }

    #endregion
}
