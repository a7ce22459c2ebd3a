/*
 * Contract for a license service. It reports activation and initialization state, checks features
 * and plugins against allowed operations, and returns flag, plugin flag, extra, version, hardware
 * id and error data. Changes are announced through an event that carries
 * PrivilegesChangedEventArgs.
 */
using System;
using System.Collections.Generic;

internal interface ILicenseService
{
    event EventHandler<PrivilegesChangedEventArgs> PrivilegeStatusChanged;

    bool IsActivated2 { get; }

    bool IsInitialized { get; set; }

    void Refresh();

    bool Validate();

    ActivationStatus CheckActivationStatus(bool forceCheck);

    bool ExecuteFeatureOperation(ao feature, an operation);

    bool IsPluginOperationAllowed(aq plugin, ap operation);

    bool IsFeatureShowAllowed(ao feature);

    bool IsPluginInstalled(aq plugin);

    Dictionary<string, string> GetFlagValues();

    Dictionary<string, string> GetPluginFlagValues();

    Dictionary<string, string> GetExtraValues();

    string GetVersionString();

    string GetHardwareId();

    string GetErrorMessage();
}
