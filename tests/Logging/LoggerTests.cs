/*
 * Checks the logger factory as the command-line program sets it up. Three loggers share one log
 * file, and two of them also write to the console. Console.Out is swapped for a StringWriter
 * before any message is logged and restored afterwards. The file and the captured text are read
 * only after every logger has written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class LoggerTests
    {
        /// <summary>
        /// The three loggers the command-line program creates, sharing one log file in a folder that
        /// does not exist yet: the verbosity filters the console, and the file only where it is not
        /// verbose; the always logger ignores it.
        /// </summary>
        [Fact]
        public void CliLoggersWriteFileAndConsoleHonouringVerbosity()
        {
            // The log file goes in a fresh GUID folder that is not created here, so the file
            // logger must make the folder itself.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "cli.log");
            var fileAndConsole = new List<Tuple<LogType, string>> { new Tuple<LogType, string>(LogType.File, path), new Tuple<LogType, string>(LogType.Console, null) };
            // With the third argument true, this logger writes every level to the file, so v-info
            // and v-warning appear there, while its Error verbosity still filters the console.
            ILogging log = LoggerFactory.CreateLogger("verbose", fileAndConsole, true);
            // The extra true argument makes this logger ignore verbosity: with Fatal set, a-info
            // still reaches both the file and the console.
            ILogging logAlways = LoggerFactory.CreateLogger("always", fileAndConsole, false, true);
            // This logger writes to the file only, with the third argument false, so its Error
            // verbosity filters the file. f-info is dropped, while f-error and its exception's
            // message f-cause are written.
            ILogging logFile = LoggerFactory.CreateLogger("file", new List<Tuple<LogType, string>> { new Tuple<LogType, string>(LogType.File, path) }, false);
            var console = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(console);
            try
            {
                log.SetVerbosity(Verbosity.Error);
                logAlways.SetVerbosity(Verbosity.Fatal);
                logFile.SetVerbosity(Verbosity.Error);
                log.Info("v-info");
                log.Warning("v-warning");
                log.Error("v-error", null);
                log.Fatal("v-fatal");
                logAlways.Info("a-info");
                logFile.Info("f-info");
                logFile.Error("f-error", new InvalidOperationException("f-cause"));
            }
            finally
            {
                // The console is restored in finally so that a failing log call cannot leave later
                // tests writing into the captured writer.
                Console.SetOut(original);
            }

            string file = File.ReadAllText(path);
            foreach (string written in new[] { "[Info] verbose: v-info", "[Warning] verbose: v-warning", "v-error", "v-fatal", "a-info", "f-error", "f-cause" })
            {
                Assert.Contains(written, file);
            }
            Assert.DoesNotContain("f-info", file);
            Assert.Contains("Error: v-error", console.ToString());
            Assert.Contains("Fatal: v-fatal", console.ToString());
            Assert.Contains("a-info", console.ToString());
            foreach (string filtered in new[] { "v-info", "v-warning", "f-" })
            {
                Assert.DoesNotContain(filtered, console.ToString());
            }
        }
    }
}
