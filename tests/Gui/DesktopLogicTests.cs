using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using ActivitiesInterface;
using CommLayerInterface;
using Languages.Resources;
using MultiOneWorkflowGUI.Factories;
using PrivilegesWrapper;
using Utility;
using WorkflowActivities.Storage;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The desktop program's logic that uses no WPF type, compiled into the tests: the texts of its
    /// error pages, its saved preferences and its licence check on the licence library's stand-in.
    /// </summary>
    public class DesktopLogicTests
    {
        [Fact]
        public void AnErrorPageShowsTheTextOfTheCodeTheWorkflowReports()
        {
            string code = ((int)ErrorCode.ACT_VALIDATEDIRECTPRINTERACTIVITY_PRINTERNOTCONNECTED).ToString(CultureInfo.InvariantCulture);
            Assert.Equal(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected), ErrorTextLookup.GetErrorText(code));

            // A message that is no code is shown as it is, and so is a number no code has, with or
            // without parameters.
            Assert.Equal(Languages.Languages.PrefixWithErrorNumber("The lock of memory bank 1 cannot be opened."), ErrorTextLookup.GetErrorText("The lock of memory bank 1 cannot be opened."));
            Assert.Equal(Languages.Languages.PrefixWithErrorNumber("9999"), ErrorTextLookup.GetFormattedErrorText("9999", new object[] { "COM3" }));
        }

        /// <summary>
        /// The store reads user.config once, when the program first uses it, and the program's start
        /// puts it into the storage: each start runs in an application domain of its own, under an
        /// emitted program as its entry assembly.
        /// </summary>
        [Fact]
        public void PreferencesAreSavedForTheNextStartAndAnUnreadableFileGivesTheDefaults()
        {
            string folder = Path.Combine(Path.GetTempPath(), "desktop" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string program = EmitProgram(folder, typeof(DesktopLogicTests).GetMethod(nameof(Start)));
            string settingsFolder = null;
            try
            {
                settingsFolder = StartProgram(program, "first", out string first);
                Assert.Equal("True False None Normal  ", first);

                StartProgram(program, "next", out string next);
                Assert.Equal("False True Nfc SingleShot False ", next);
            }
            finally
            {
                Directory.Delete(folder, true);
                if (settingsFolder != null)
                {
                    Directory.Delete(settingsFolder, true);
                }
            }
        }

        /// <summary>
        /// A start of the program: tells what the store loaded; the first start finds an unreadable
        /// user.config and saves new preferences.
        /// </summary>
        public static void Start(string[] args)
        {
            string settingsFolder = AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash();
            if (args[0] == "first")
            {
                Directory.CreateDirectory(settingsFolder);
                File.WriteAllText(Path.Combine(settingsFolder, "user.config"), "<WorkflowSettings><StartMaximized>");
            }

            var settings = WorkflowSettingsStore.Current;
            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            WorkflowSettingsStore.ApplyTo(storage);
            AppDomain.CurrentDomain.SetData("folder", settingsFolder);
            AppDomain.CurrentDomain.SetData("settings", string.Join(" ", storage.UserPreferencesLoadFailure, settings.StartMaximized,
                storage.CommunicationType, storage.ConfigurationMode, settings.UseLocalPreferences, settings.UseWorkflowConfig));
            if (args[0] == "first")
            {
                settings.StartMaximized = true;
                settings.SelectedProtocol = CommType.Nfc;
                settings.ConfigurationMode = DeviceConfigurationMode.SingleShot;
                settings.UseLocalPreferences = false;
                WorkflowSettingsStore.Save();
            }
        }

        private static string StartProgram(string program, string start, out string settings)
        {
            AppDomain domain = AppDomain.CreateDomain(start, null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(DesktopLogicTests).Assembly.Location) });
            try
            {
                domain.ExecuteAssembly(program, new[] { start });
                settings = (string)domain.GetData("settings");
                return (string)domain.GetData("folder");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// A program whose Main calls the method with its arguments, or does nothing.
        /// </summary>
        internal static string EmitProgram(string folder, MethodInfo start = null)
        {
            var name = new AssemblyName("Desktop" + Guid.NewGuid().ToString("N"));
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
            TypeBuilder program = assembly.DefineDynamicModule(name.Name, name.Name + ".exe").DefineType("Program", TypeAttributes.Public);
            MethodBuilder main = program.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(string[]) });
            ILGenerator il = main.GetILGenerator();
            if (start != null)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, start);
            }

            il.Emit(OpCodes.Ret);
            program.CreateType();
            assembly.SetEntryPoint(main);
            assembly.Save(name.Name + ".exe");
            return Path.Combine(folder, name.Name + ".exe");
        }

        [Fact]
        public void TheLicenceCheckRefuses()
        {
            LicenseManager.CreateWorkflowLicense();
            var license = new LicenseManager();

            Assert.False(license.IsActivated);
            Assert.Equal(GenuineCheckResult.ProductNeedsToBeActivated, license.CheckLicenseGenuine(true));
            Assert.False(license.HasPrivilege(default(Feature), default(FeatureOperation)));
            Assert.False(license.IsRestartRequired);
        }
    }
}
