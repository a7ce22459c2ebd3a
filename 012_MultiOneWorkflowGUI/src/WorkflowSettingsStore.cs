using System;
using System.IO;

using MultiOneWorkflowGUI.Models;

using Utility;

/// <summary>
/// Owns the single in-memory WorkflowSettings instance and its XML file in the per-application data
/// folder.
/// </summary>
internal static class WorkflowSettingsStore
{
    private const string FILE_NAME = "user.config";

    private static readonly string _settingsPath;

    /// <summary>
    /// The type initializer loads the file on first access, so Current is never null before any
    /// caller sees it.
    /// </summary>
    static WorkflowSettingsStore()
    {
        IsSettingsLoaded = true;
        _settingsPath = AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash();
        LoadSettings();
    }

    internal static WorkflowSettings Current { get; set; }

    /// <summary>
    /// False only after an existing file failed to parse. A missing file leaves it true, and Save
    /// sets it back to true.
    /// </summary>
    internal static bool IsSettingsLoaded { get; private set; }

    internal static void Save()
    {
        IsSettingsLoaded = true;

        // Creates the folder on first save because loading never creates it.
        if (!Directory.Exists(_settingsPath))
        {
            Directory.CreateDirectory(_settingsPath);
        }

        FileHandler.XML.XMLHandler.SaveObjectToXml(Path.Combine(_settingsPath, FILE_NAME), Current, typeof(WorkflowSettings));
    }

    private static void LoadSettings()
    {
        if (File.Exists(Path.Combine(_settingsPath, FILE_NAME)))
        {
            IsSettingsLoaded = true;

            try
            {
                Current = (WorkflowSettings) FileHandler.XML.XMLHandler.Load(Path.Combine(_settingsPath, FILE_NAME), typeof(WorkflowSettings));
            }
            catch (Exception)
            {
                Current = new WorkflowSettings();
                IsSettingsLoaded = false;
            }
        }
        else
        {
            Current = new WorkflowSettings();
        }
    }
}
