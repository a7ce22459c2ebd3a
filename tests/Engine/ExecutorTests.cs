/*
 * Checks the executor's routing by building small state machines of FakeActivity objects, running
 * them through FakeExecutor and then reading the activities' run counts, errors and the executor's
 * ActivityTrace. FakeActivity raises Done with a purpose object made from a string, and the
 * executor picks the transition that matches that purpose. FakeExecutor fixes the reason the run
 * reports and turns the asynchronous run into a blocking call. Tests whose run cannot finish wait
 * on an activity's Finished event instead of the executor's Done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using Xunit;

namespace Tests.Engine
{
    /// <summary>
    /// The executor's routing rules, on small state machines of activity doubles.
    /// </summary>
    public class ExecutorTests
    {
        /// <summary>
        /// Each row pairs a purpose string with the transition field that is set to that row's
        /// target. A wrong mapping sends the run to another of the six targets, and the
        /// single-element check below then fails.
        /// </summary>
        [Theory]
        [InlineData("success", "S")]
        [InlineData("batch", "B")]
        [InlineData("failure", "F")]
        [InlineData("skip", "K")]
        [InlineData("retry", "R")]
        [InlineData("cancel", "C")]
        public void EachPurposeLeadsToItsTransitionTarget(string purpose, string expectedTarget)
        {
            var start = new FakeActivity("start", purpose);
            var machine = new StateMachine();
            machine.AddTransition("A", new Transition(start)
            {
                OnSuccess = "S", OnBatchSuccess = "B", OnFailure = "F", OnSkip = "K", OnRetry = "R", OnCancel = "C"
            });
            // Every target reports success and has no transitions of its own, and all six are
            // final, so the run ends at whichever target the start activity's purpose selects.
            var targets = new[] { "S", "B", "F", "K", "R", "C" }.ToDictionary(id => id, id => new FakeActivity(id, "success"));
            foreach (var target in targets)
            {
                machine.AddTransition(target.Key, new Transition(target.Value));
            }
            machine.StartActivityId = "A";
            machine.FinalActivitiesIds = targets.Keys.ToList();

            // The reason given here is the one SetExecutionDoneReason sets, and the first
            // assertion expects it back from Done.
            var executor = new FakeExecutor(machine, ExecutionDone.AtDeviceIdle);
            var reason = executor.RunToEnd();

            Assert.Equal(ExecutionDone.AtDeviceIdle, reason);
            Assert.Equal(new[] { expectedTarget }, targets.Where(t => t.Value.Runs > 0).Select(t => t.Key));
            // StringSplitOptions.None keeps empty pieces, so a trailing newline would add a fifth
            // element and fail the count of four.
            var trace = executor.ActivityTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(4, trace.Length);
            Assert.Contains(" A ", trace[0]);
            Assert.Contains(" " + expectedTarget + " ", trace[3]);
        }

        [Fact]
        public void AnOutcomeWithoutTransitionOrAnUnknownPurposeStopsTheRun()
        {
            // This activity reports skip, but A's transition sets only OnSuccess; the other
            // activity reports the plain string "unknown", which MakePurpose passes through
            // unchanged.
            var noTransition = new FakeActivity("noTransition", "skip");
            var unknown = new FakeActivity("unknown", "unknown");
            var machine = new StateMachine();
            machine.AddTransition("A", new Transition(noTransition) { OnSuccess = "B" });
            machine.AddTransition("B", new Transition(unknown) { OnSuccess = "A" });
            machine.AddTransition("END", new Transition(new FakeActivity("end", "success")));
            machine.StartActivityId = "A";
            machine.FinalActivitiesIds = new List<string> { "END" };

            // A run that stops on an error never raises Done, so the test waits on the activity's
            // Finished event instead of RunToEnd; Run sets that event after Done returns or
            // throws.
            new FakeExecutor(machine, ExecutionDone.None).Start();
            Assert.True(noTransition.Finished.WaitOne(5000));
            Assert.IsType<InvalidOperationException>(noTransition.Error);
            Assert.Contains("noTransition", noTransition.Error.Message);

            // The same machine is reused, starting from B; the setter accepts B because the
            // machine holds a transition for it.
            machine.StartActivityId = "B";
            new FakeExecutor(machine, ExecutionDone.None).Start();
            Assert.True(unknown.Finished.WaitOne(5000));
            Assert.IsType<InvalidOperationException>(unknown.Error);
        }

        [Fact]
        public void ShutdownEndsTheRunningActivityAndRunsTheShutdownActivity()
        {
            // Run blocks until Terminate sets the event or 5000 ms pass, so Shutdown has a running
            // activity to end.
            var waiting = new FakeActivity("waiting", "success") { WaitForTerminate = true };
            var next = new FakeActivity("next", "success");
            var stop = new FakeActivity("stop", "success");
            var machine = new StateMachine();
            machine.AddTransition("WAIT", new Transition(waiting) { OnSuccess = "NEXT" });
            machine.AddTransition("NEXT", new Transition(next) { OnSuccess = "STOP" });
            machine.AddTransition("STOP", new Transition(stop));
            machine.StartActivityId = "WAIT";
            machine.FinalActivitiesIds = new List<string> { "STOP" };
            machine.ShutdownActivityId = "STOP";

            var executor = new FakeExecutor(machine, ExecutionDone.AtDeviceIdle);
            // Shutdown is called only once Run has started, so the executor is inside WAIT when it
            // is asked to stop.
            var reason = executor.RunToEnd(() =>
            {
                Assert.True(waiting.Started.WaitOne(5000));
                executor.Shutdown();
            });

            // Stop is expected even though the constructor was given AtDeviceIdle. NEXT, which is
            // WAIT's OnSuccess target, never runs, while the shutdown activity STOP runs once.
            Assert.Equal(ExecutionDone.Stop, reason);
            Assert.Equal(0, next.Runs);
            Assert.Equal(1, stop.Runs);
            Assert.Contains("terminated", executor.ActivityTrace);
        }

        [Fact]
        public void TheTraceKeepsTheNewestHundredLines()
        {
            // Runs counts from 1 to 61. Runs 1 to 60 report retry and loop back to LOOP; run 61
            // exceeds RetriesBeforeSuccess, reports success and moves on to END.
            var retrying = new FakeActivity("retrying", "retry") { RetriesBeforeSuccess = 60 };
            var machine = new StateMachine();
            machine.AddTransition("LOOP", new Transition(retrying) { OnRetry = "LOOP", OnSuccess = "END" });
            machine.AddTransition("END", new Transition(new FakeActivity("end", "success")));
            machine.StartActivityId = "LOOP";
            machine.FinalActivitiesIds = new List<string> { "END" };

            var executor = new FakeExecutor(machine, ExecutionDone.None);
            executor.RunToEnd();

            var trace = executor.ActivityTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(101, trace.Length);
            Assert.DoesNotContain("LOOP", trace[0]);
            Assert.Contains(" END ", trace[100]);
        }

        [Fact]
        public void TheStateMachineRefusesIdsItDoesNotHold()
        {
            var machine = new StateMachine();
            machine.AddTransition("A", new Transition(new FakeActivity("a", "success")));

            // Setting an id the machine holds no transition for throws, and the message names that
            // id. The shutdown setter throws here even for A, which the machine does hold.
            var unknownStart = Assert.Throws<ArgumentException>(() => machine.StartActivityId = "X");
            Assert.Contains("X", unknownStart.Message);
            Assert.Throws<ArgumentException>(() => machine.ShutdownActivityId = "A");
            // A second transition for an existing id is refused, and asking for the next activity
            // for an outcome that A's transition leaves unset throws.
            Assert.Throws<InvalidOperationException>(() => machine.AddTransition("A", new Transition(new FakeActivity("b", "success"))));
            Assert.Throws<ArgumentException>(() => machine.GetNextActivity("A", TransitionType.Success));
        }

        /// <summary>
        /// Fixes each test's end reason and adds a blocking run helper; all other behaviour comes
        /// from the base Executor.
        /// </summary>
        private class FakeExecutor : Executor
        {
            private readonly ExecutionDone _reason;

            public FakeExecutor(StateMachine machine, ExecutionDone reason) : base(machine)
            {
                _reason = reason;
            }

            protected override void SetExecutionDoneReason()
            {
                ExecutionDone = _reason;
            }

            /// <summary>
            /// Subscribes to Done before calling Start, so a run that finishes at once still sets
            /// the event. The optional action runs on the test thread while the executor runs, and
            /// the wait fails the test after 10 s.
            /// </summary>
            public ExecutionDone RunToEnd(Action whileRunning = null)
            {
                var finished = new ManualResetEvent(false);
                var reason = ExecutionDone.None;
                Done += (sender, e) => { reason = e.ExectionDoneReason; finished.Set(); };
                Start();
                whileRunning?.Invoke();
                Assert.True(finished.WaitOne(10000), "the executor did not finish");
                return reason;
            }
        }

        /// <summary>
        /// Activity double that counts its runs, signals when it starts and finishes, can block
        /// until it is terminated, and reports a purpose chosen by a string.
        /// </summary>
        private class FakeActivity : IActivity
        {
            private readonly string _purpose;
            private readonly ManualResetEvent _terminated = new ManualResetEvent(false);

            public FakeActivity(string name, string purpose)
            {
                Name = name;
                _purpose = purpose;
            }

            public event EventHandler<StateEventArgs> Done;

            public event EventHandler<LoggableEventArgs> LoggableEvent;

            public string Name { get; }

            public int Runs { get; private set; }

            public bool WaitForTerminate { get; set; }

            public int RetriesBeforeSuccess { get; set; }

            public Exception Error { get; private set; }

            public ManualResetEvent Started { get; } = new ManualResetEvent(false);

            public ManualResetEvent Finished { get; } = new ManualResetEvent(false);

            public void Run()
            {
                Runs++;
                Started.Set();
                LoggableEvent?.Invoke(this, new LoggableEventArgs(Name, DateTime.Now, LoggableEventArgs.Levels.Info));
                if (WaitForTerminate)
                {
                    _terminated.WaitOne(5000);
                }

                // With RetriesBeforeSuccess at 0, the configured purpose is always used. With 60,
                // runs 1 to 60 use it, and run 61 onward switches to success.
                var purpose = RetriesBeforeSuccess > 0 && Runs > RetriesBeforeSuccess ? "success" : _purpose;
                try
                {
                    Done?.Invoke(this, new StateEventArgs(MakePurpose(purpose)));
                }
                catch (Exception e)
                {
                    // The executor reports an unroutable outcome by throwing on the activity's thread.
                    Error = e;
                }

                Finished.Set();
            }

            public void Terminate()
            {
                _terminated.Set();
            }

            /// <summary>
            /// Any unlisted string is returned as itself, a plain string rather than a purpose
            /// object; this is how the unknown-purpose case is produced.
            /// </summary>
            private static object MakePurpose(string purpose)
            {
                switch (purpose)
                {
                    case "success": return new SuccessPurpose();
                    case "batch": return new BatchSuccessPurpose();
                    case "failure": return new FailurePurpose();
                    case "skip": return new SkipPurpose();
                    case "retry": return new RetryPurpose();
                    case "cancel": return new CancelPurpose();
                    default: return purpose;
                }
            }
        }
    }
}
