/*
 * Tests two helpers of the utility library: file-path validation, and the trial check, which
 * follows the EndOfTrialPeriod metadata of the entry assembly. A test runner's entry assembly
 * cannot be chosen, so each trial case emits and saves a small executable carrying the wanted
 * metadata. It then runs that executable in a new application domain and reads both results of the
 * check from its exit code.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Utility;
using Xunit;
using FilePath = Utility.String;

namespace Tests.Utility
{
    public class UtilityTests
    {
        [Fact]
        public void IsValidFilePathTakesFileNamesOnly()
        {
            // A bare name and a relative path ending in a file name pass. Null, blank input, a
            // path ending in a separator and a name holding a NUL character fail.
            Assert.True(FilePath.IsValidFilePath("report"));
            Assert.True(FilePath.IsValidFilePath(Path.Combine("out", "report.xml")));
            Assert.False(FilePath.IsValidFilePath(null));
            Assert.False(FilePath.IsValidFilePath("  "));
            Assert.False(FilePath.IsValidFilePath("out" + Path.DirectorySeparatorChar));
            Assert.False(FilePath.IsValidFilePath("re\0port"));
        }

        /// <summary>
        /// The trial check as a program built with the given trial end sees it: 1 = time bomb,
        /// 2 = within the trial period.
        /// </summary>
        [Theory]
        [InlineData(null, 0)]
        [InlineData("2001-01-01", 1)]
        [InlineData("2999-12-31", 3)]
        [InlineData("31.12.2999", 1)]
        public void TrialCheckFollowsTheEntryAssemblysTrialEnd(string trialEnd, int expected)
        {
            Assert.Equal(expected, RunTrialCheckInProgram(trialEnd));
        }

        /// <summary>
        /// Emits a program whose Main returns GetTimeBomb() + 2 * WithinTrialPeriod() and runs it in
        /// its own application domain, where it is the entry assembly.
        /// </summary>
        private static int RunTrialCheckInProgram(string trialEnd)
        {
            // GUID names keep each case's folder and assembly apart, so cases of the theory never
            // clash over a file or an assembly name.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var name = new AssemblyName("TrialBuild" + Guid.NewGuid().ToString("N"));
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
            if (trialEnd != null)
            {
                ConstructorInfo metadata = typeof(AssemblyMetadataAttribute).GetConstructor(new[] { typeof(string), typeof(string) });
                assembly.SetCustomAttribute(new CustomAttributeBuilder(metadata, new object[] { "EndOfTrialPeriod", trialEnd }));
            }
            TypeBuilder program = assembly.DefineDynamicModule(name.Name, name.Name + ".exe").DefineType("Program", TypeAttributes.Public);
            MethodBuilder main = program.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            ILGenerator il = main.GetILGenerator();
            // Both results go on the stack, and the second is doubled before they are added. For
            // 2999-12-31 the test expects 1 + 2 × 1 = 3, while for 31.12.2999 it expects 1 + 2 × 0
            // = 1.
            il.Emit(OpCodes.Call, typeof(AssemblyInfo).GetMethod(nameof(AssemblyInfo.GetTimeBomb)));
            il.Emit(OpCodes.Call, typeof(AssemblyInfo).GetMethod(nameof(AssemblyInfo.WithinTrialPeriod)));
            il.Emit(OpCodes.Ldc_I4_2);
            il.Emit(OpCodes.Mul);
            il.Emit(OpCodes.Add);
            il.Emit(OpCodes.Ret);
            // The type must be created before the assembly is saved, and the entry point makes the
            // saved exe runnable by ExecuteAssembly.
            program.CreateType();
            assembly.SetEntryPoint(main);
            assembly.Save(name.Name + ".exe");

            // The new domain's base folder is the one holding the utility library, so the emitted
            // program can load AssemblyInfo even though the exe sits in the temp folder.
            AppDomain domain = AppDomain.CreateDomain(name.Name, null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(AssemblyInfo).Assembly.Location) });
            try
            {
                return domain.ExecuteAssembly(Path.Combine(folder, name.Name + ".exe"));
            }
            finally
            {
                // The domain is unloaded in finally, so it goes away even when the program throws.
                AppDomain.Unload(domain);
            }
        }
    }
}
