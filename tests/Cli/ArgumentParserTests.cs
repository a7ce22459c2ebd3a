/*
 * Checks the command-line argument parser against the results Main reads from it. Each test parses
 * a set of flags and then asserts the parser's error flags, the option values it derived, and the
 * warnings it logged. The Parse helper clears the recorded warnings before each parse and requires
 * that the parse itself returns true, so a test sees only the warnings from its latest call.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using Logging;
using WorkflowActivities.Storage;
using Xunit;

namespace Tests.Cli
{
    /// <summary>
    /// The rules of the command line's argument parser, as Main reads its result.
    /// </summary>
    public class ArgumentParserTests
    {
        private readonly RecordingLog _log = new RecordingLog();

        [Fact]
        public void ArgumentsComeInPairsOfKnownFlagsEachGivenOnce()
        {
            // Three strings cannot form flag/value pairs, so Parse itself returns false; the other
            // cases here return true and report problems through flags instead.
            Assert.False(new ArgumentParser().Parse(new[] { "/s", "a.xml", "/i" }, _log));

            // An unknown flag is still read as a pair: it sets only HasParseError, not
            // HasDuplicateArgument.
            var unknown = Parse("/s", "a.xml", "/x", "1");
            Assert.True(unknown.HasParseError);
            Assert.False(unknown.HasDuplicateArgument);

            // /i and /il fill the same option, so giving both repeats it.
            var repeated = Parse("/i", "d", "/il", "d");
            Assert.True(repeated.HasDuplicateArgument);
            Assert.False(repeated.HasParseError);

            // Flags match regardless of case, and the feature file name comes back lowercased; the
            // protocol value "s" selects CommType.Nfc.
            var valid = Parse("/S", "Feature.XML", "/i", "s", "/addr", "COM3");
            Assert.False(valid.HasParseError || valid.HasDuplicateArgument || valid.HasArgumentConflicts);
            Assert.Equal("feature.xml", valid.FeatureFile);
            Assert.Equal(CommType.Nfc, valid.SelectedCommType);
            Assert.True(valid.HasCommType && valid.IsInteractive && valid.HasCommAddress);
        }

        [Fact]
        public void ValuesAreCheckedPerOption()
        {
            // Every option here has what it needs, so the warning list stays empty.
            var verbose = Parse("/v", "warning", "/dlf", "week", "/dll", "logs", "/dldp", "YES", "/ctc", "no");
            Assert.False(verbose.HasParseError);
            Assert.Equal(Verbosity.Warning, verbose.LogVerbosity);
            Assert.True(verbose.ShowHelp);
            Assert.Equal(DataLoggingFileGenerationFrequency.PerWeek, verbose.DataLoggingFrequency);
            Assert.True(verbose.DataLoggingEnabled);
            Assert.True(verbose.HasIdentifyOnly && verbose.IdentifyOnly);
            Assert.False(verbose.DataLoggingReadDeviceProperties);
            Assert.Empty(_log.Warnings);

            // A value outside an option's set is a parse error, not a warning.
            Assert.True(Parse("/v", "loud").HasParseError);
            Assert.True(Parse("/dlf", "hourly", "/dll", "logs").HasParseError);

            // An unrecognised protocol still makes the run interactive, but it leaves the comm
            // type unset.
            var unknownProtocol = Parse("/i", "x");
            Assert.Equal(CommType.None, unknownProtocol.SelectedCommType);
            Assert.True(unknownProtocol.IsInteractive);
            Assert.False(unknownProtocol.HasCommType);
        }

        [Fact]
        public void AnOptionWithoutTheOneItNeedsIsOnlyWarnedAbout()
        {
            // Each of the three options lacks the option it depends on, which gives three warnings
            // and no parse error.
            var parser = Parse("/dlf", "day", "/lu", "yes", "/identifyonly", "yes");
            Assert.False(parser.HasParseError);
            Assert.Equal(3, _log.Warnings.Count);
        }

        /// <summary>
        /// Clears the earlier warnings first, so that warning counts belong to this parse alone.
        /// </summary>
        private ArgumentParser Parse(params string[] args)
        {
            _log.Warnings.Clear();
            var parser = new ArgumentParser();
            Assert.True(parser.Parse(args, _log));
            return parser;
        }

        /// <summary>
        /// Keeps only warnings, because those are all that the tests assert on.
        /// </summary>
        private class RecordingLog : ILogging
        {
            public List<string> Warnings { get; } = new List<string>();

            public void Info(string message)
            {
            }

            public void Warning(string message)
            {
                Warnings.Add(message);
            }

            public void Error(string message, Exception exception = null)
            {
            }

            public void Fatal(string message)
            {
            }

            public void SetVerbosity(Verbosity verbosity)
            {
            }
        }
    }
}
