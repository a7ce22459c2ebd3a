/*
 * Supplies read-only display strings for an About view: the application version from the supplied
 * model, connected hardware details from the communication handler, and host machine details from
 * static system and assembly helpers. Nothing is cached, so each getter queries its source again
 * on every read and shows the handler's current state.
 */
using System.Runtime.CompilerServices;
using CommLayerInterface;
using Languages.Resources;
using MultiOneWorkflowGUI.Models;
using Utility;

namespace MultiOneWorkflowGUI.ViewModels
{
    public class AboutViewModel : ViewModel
    {
        private readonly ApplicationInformation _model;
        private readonly ICommHandler _commHandler;

        public AboutViewModel(ApplicationInformation model, ICommHandler commHandler)
        {
            _model = model;
            _commHandler = commHandler;
        }

        public string VersionValue
        {
            get { return _model.Version; }
        }

        public string HardwareNameValue
        {
            get { return _commHandler.GetApplication(); }
        }

        public string HardwareUniqueIdValue
        {
            get
            {
                var uid = _commHandler.GetApplicationUniqueId();
                // A null or an empty id both become string.Empty, so the view never receives null
                // here.
                return !string.IsNullOrEmpty(uid) ? uid : string.Empty;
            }
        }

        public string HardwareVersionValue
        {
            get { return _commHandler.GetHardwareVersion().ToString(); }
        }

        public string FirmwareVersionValue
        {
            get
            {
                var version = _commHandler.GetVersion();
                // Only null is replaced with the localized error text; an empty string is passed
                // through unchanged.
                if (version == null)
                    version = WorkflowStrings.AboutViewModel_ErrorGettingVersionNumber;
                return version;
            }
        }

        public string OperatingSystemValue
        {
            get { return SystemInfo.OperatingSystemName; }
        }

        public string ComputerNameValue
        {
            get { return SystemInfo.ComputerName; }
        }

        public string AssemblyLocationValue
        {
            get { return AssemblyInfo.GetAssemblyLocation(); }
        }

        public string RunningAsAdministratorValue
        {
            get
            {
                // Maps the boolean to localized Yes/No text rather than showing True/False.
                if (SystemInfo.RunningAsAdministrator)
                    return WorkflowStrings.Generic_Yes;
                return WorkflowStrings.Generic_No;
            }
        }

        public string CultureInfoValue
        {
            get { return SystemInfo.CultureInfoSummary; }
        }
    }
}
