/*
 * Runs the Xray and TestLink reporting classes end to end, with their sign-in and connect dialogs
 * answered through Desktop.Run. XrayTests seed an XrayServer with issues and runs and point the
 * XRAYRestApi singleton at it. They then sign in through XRAYLogger.Init, read plans, executions
 * and cases, post a result and check the HTML reports built from it. TestLinkTests insert a
 * project, plans, builds and cases into a local testlink database and connect TestLinkMySQL
 * through its dialog. They read the data back through TestLinkReader and log a result with
 * TestLinkLogger, and every row inserted is deleted again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DraviRix.Utilities;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Stubs.Xray;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// Test reporting to Jira/Xray, against the Xray server's stand-in.
    /// </summary>
    [Collection("Desktop")]
    public class XrayTests : IDisposable
    {
        /// <summary>
        /// Each test gets a new server, which Dispose releases.
        /// </summary>
        private readonly XrayServer jira = new XrayServer();

        public XrayTests()
        {
            jira.Accounts["tester@lab.example"] = "secret";
            // The seed holds two plans in different projects, an open and a closed execution of
            // DALISYS-1, two tests, a requirement linked from the fade test, and a defect. Each
            // issue is stored under its key field.
            foreach (string issue in new[]
            {
                "{ key: 'DALISYS-1', fields: { summary: 'DALI 102 regression', issuetype: { id: '11806', name: 'Test Plan' } } }",
                "{ key: 'TSTDALI-1', fields: { summary: 'Interop', issuetype: { id: '11806', name: 'Test Plan' } } }",
                "{ key: 'DALISYS-10', fields: { summary: 'Run 2', issuetype: { name: 'Test Execution' }, status: { name: 'Open' }, 'Test Plan': [ 'DALISYS-1' ] } }",
                "{ key: 'DALISYS-11', fields: { summary: 'Run 1', issuetype: { name: 'Test Execution' }, status: { name: 'Closed' }, 'Test Plan': [ 'DALISYS-1' ] } }",
                "{ key: 'DALISYS-20', fields: { summary: 'DALI:Dali_102_Reset-1.2', customfield_13423: '/IOSuite_Ballast/Control gear/Levels', customfield_16902: [ 'smoke' ], issuelinks: [] } }",
                "{ key: 'DALISYS-21', fields: { summary: 'DALI:Dali_102_Fade-1.0', customfield_13423: '/IOSuite_Ballast/Control gear/Levels', customfield_16902: [], description: 'Fades from min to max',"
                    + " issuelinks: [ { type: { name: 'Tests' }, outwardIssue: { key: 'DALISYS-30', fields: { summary: 'REQ-7: fade time' } } } ] } }",
                "{ key: 'DALISYS-30', fields: { summary: 'REQ-7: fade time', customfield_17100: 'Req:Type:DALI core' } }",
                "{ key: 'DALISYS-40', fields: { summary: 'Fade too slow', description: 'Takes *3 s*', status: { name: 'Open' }, customfield_11201: '2.1', components: [ { name: 'Firmware' } ] } }",
            })
                jira.Issues.Add((string)JObject.Parse(issue)["key"], JObject.Parse(issue));
            jira.Runs.Add(JObject.Parse("{ id: 1, testExecKey: 'DALISYS-10', testKey: 'DALISYS-20', status: 'PASS' }"));
            jira.Runs.Add(JObject.Parse("{ id: 2, testExecKey: 'DALISYS-10', testKey: 'DALISYS-21', status: 'TODO' }"));
            jira.Runs.Add(JObject.Parse("{ id: 3, testExecKey: 'DALISYS-11', testKey: 'DALISYS-21', status: 'PASS' }"));

            // XRAYRestApi is a singleton shared across tests, so its server, project and lists are
            // set afresh here. IsConnected is cleared so that Init must sign in again.
            XRAYRestApi.Instance.Server = jira.Url;
            XRAYRestApi.Instance.ProjectKey = "DALISYS";
            XRAYRestApi.Instance.IsConnected = false;
            XRAYRestApi.Instance.StatusList = new HashSet<string>();
            XRAYRestApi.Instance.KeywordsList = new HashSet<string>();
        }

        public void Dispose()
        {
            jira.Dispose();
        }

        [Fact]
        public void ATesterSignsInListsPlansExecutionsAndCasesPostsAResultAndGetsTheReport()
        {
            // The account and password are typed into the sign-in dialog's two text boxes in tab
            // order.
            Desktop.Run(() => XRAYLogger.Instance.Init("DALI 102 regression", "Run 2"), new[] { "tester@lab.example", "secret" });
            Assert.True(XRAYRestApi.Instance.IsConnected && XRAYLogger.Instance.GetInit());

            // Only DALISYS-1 is listed, matching the project key DALISYS; TSTDALI-1 is not.
            XRAYNameIdPair plan = Assert.Single(XRAYReader.XRAYTestPlansList(false).Result);
            Assert.Equal("DALISYS-1 DALI 102 regression", plan.Id + " " + plan.Name);
            // Only the plan's open execution.
            XRAYNameIdPair execution = Assert.Single(XRAYReader.XRAYTestExecutionsList(plan.Id, false).Result);
            Assert.Equal("DALISYS-10", execution.Id);
            // Each case is built from its issue and run. For example, the summary
            // DALI:Dali_102_Reset-1.2 gives name Dali_102_Reset, version 1.2 and Dali_102.dll. The
            // path field gives IOSuite_Ballast and Levels, the run gives PASS and the keyword
            // field gives smoke. The fade test has no keywords, hence its trailing space.
            XRAYTestCase[] cases = XRAYReader.XRAYGetTestCaseArrayByTestPlanAndBuildID(plan.Id, execution.Id).Result;
            Assert.Equal(new[] { "DALISYS-20 Dali_102_Reset 1.2 Dali_102.dll IOSuite_Ballast Levels PASS smoke", "DALISYS-21 Dali_102_Fade 1.0 Dali_102.dll IOSuite_Ballast Levels TODO " },
                         cases.Select(c => string.Join(" ", c.Id, c.Name, c.Version, c.DllName, c.IOSuite, c.ParentSuiteName, c.Status, string.Join(",", c.Keywords))));

            // Posts a FAIL with one defect for the fade test in DALISYS-10, and exactly one upload
            // succeeds.
            XRAYResultUpload upload = XRAYLogger.Instance.SendResult(
                "{ \"testExecutionKey\": \"DALISYS-10\", \"tests\": [ { \"testKey\": \"DALISYS-21\", \"status\": \"FAIL\", \"comment\": \"Fade took 3 s\", \"defects\": [ \"DALISYS-40\" ] } ] }", "Dali_102_Fade");
            Assert.Equal(1, upload.SuccessUpload);
            Assert.Equal("FAIL", (string)jira.Runs[1]["status"]);

            // Reads the cases again after the upload, before the reports are built from the
            // execution.
            XRAYReader.XRAYGetTestCaseArrayByTestPlanAndBuildID(plan.Id, execution.Id).Wait();
            XRAYReportGenerator report = XRAYReportGenerator.Instance;
            // Reset passed and fade now failed, so there is one of each and none with warnings.
            Assert.Contains("<li>passed=1</li><li>passed with warnings=0</li><li>failed=1</li>", report.GetExecutionSummaryAsHTML(execution));
            string failed = report.GetFailedExecutionsDetailsAsHTML(execution);
            Assert.Contains("<b>Test case: </b>Dali_102_Fade", failed);
            Assert.Contains("Fade took 3 s", failed);
            // The requirement comes from the fade test's Tests link to DALISYS-30.
            Assert.Contains("<li>REQ-7: fade time</li>", failed);
            // The defect link appears HTML-escaped in the failed details, followed by the defect's
            // summary.
            Assert.Contains("DALISYS-40&lt;/a&gt; : Fade too slow", failed);
            string issues = report.GetIssuesOverviewAsHTML(execution);
            Assert.Contains("DALISYS-40 : Fade too slow", issues);
            // The description's *3 s* is rendered as a strong element.
            Assert.Contains("<b>Description: </b><p>Takes <strong>3 s</strong></p>", issues);
            Assert.Contains("<b>Component: </b>Firmware", issues);
            // Each execution of the plan: total, passed, passed with warnings, failed, blocked, skipped, not run.
            string history = report.GetExecutionHistoryAsHTML(plan, execution).Result;
            // Run 2 counts two tests, one passed and one failed. Run 1, although closed, still
            // appears with its single passed fade run.
            Assert.Contains("<tr><td>Run 2</td><td>2</td><td>1</td><td>0</td><td>1</td><td>0</td><td>0</td><td>0</td></tr><tr><td>Run 1</td><td>1</td><td>1</td>", history);
        }

        [Fact]
        public void APlanWithoutExecutionsAndADefectForATestWithoutARunEndAtOnce()
        {
            // Signs in with plan Interop, whose issue TSTDALI-1 lies outside the DALISYS project.
            Desktop.Run(() => XRAYLogger.Instance.Init("Interop", "Run 1"), new[] { "tester@lab.example", "secret" });

            Task<XRAYNameIdPair[]> executions = XRAYReader.XRAYTestExecutionsList("TSTDALI-1", true);
            // The timeout makes the test fail instead of hang if the list never completes.
            // TSTDALI-1 has no executions, so the list is empty.
            Assert.True(executions.Wait(10000) && executions.Result.Length == 0);
            // DALISYS-20 has no run in DALISYS-11: nothing is linked.
            Assert.True(Task.Run(() => XRAYLogger.Instance.LinkExecutionDefects("DALISYS-20", "DALISYS-1", "DALISYS-11", new[] { "DALISYS-40" })).Wait(10000));
            // Afterwards no run on the server carries a defects field.
            Assert.DoesNotContain(jira.Runs, r => r["defects"] != null);
        }

        [Fact]
        public void AWrongPasswordLeavesTheClientSignedOut()
        {
            bool connected = true;
            // The typed password is not the registered one, so the dialog's task yields false.
            Desktop.Run(() => connected = XRAYRestApi.Instance.XRAYConnectStartDialog().Result, new[] { "tester@lab.example", "guess" });
            // Neither the returned value nor the singleton may report a connection.
            Assert.False(connected || XRAYRestApi.Instance.IsConnected);
        }
    }

    /// <summary>
    /// Test reporting to TestLink, against the TestLink database's stand-in: MariaDB on
    /// this machine with stubs/TestLink/schema.sql loaded, as .ci/run leaves it. Each test adds
    /// its own project, plan and tester and removes them again.
    /// </summary>
    [Collection("Desktop")]
    public class TestLinkTests : IDisposable
    {
        /// <summary>
        /// Each test opens this connection in the constructor and closes it in Dispose.
        /// </summary>
        private readonly MySqlConnection db = new MySqlConnection("Server=localhost;Database=testlink;User ID=testlink;Password=testlink");
        /// <summary>
        /// Holds the table, key column and key value of each inserted row, in insertion order, for
        /// Dispose to delete.
        /// </summary>
        private readonly List<Tuple<string, string, object>> added = new List<Tuple<string, string, object>>();
        /// <summary>
        /// Eight hex characters from a new GUID are appended to names, so one test's project, plan,
        /// suite and login do not clash with another's in the shared database.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Ids returned by the helpers for the rows that the tests query by.
        /// </summary>
        private readonly int tester, project, plan, build, reset, fade;

        public TestLinkTests()
        {
            db.Open();
            tester = Add("users", "login", "tester" + tag);
            project = Node("Project " + tag, null, 1);
            Add("testprojects", "id", project);
            // Nested nodes: IOSuite_<tag> under the project, Control gear under it and Levels
            // under that, with both test cases placed under Levels.
            int levels = Node("Levels", Node("Control gear", Node("IOSuite_" + tag, project, 2), 2), 2);
            reset = Version(Node("Dali_102_Reset", levels, 3));
            fade = Version(Node("Dali_102_Fade", levels, 3));
            plan = Plan("Plan " + tag);
            // Build 2 stays open, while Build 1 of this plan and the old plan's only build are
            // closed, so only this plan and Build 2 count as open.
            build = Add("builds", "testplan_id", plan, "name", "Build 2");
            Add("builds", "testplan_id", plan, "name", "Build 1", "is_open", 0);
            Add("builds", "testplan_id", Plan("Old plan " + tag), "name", "Build 1", "is_open", 0);
            Add("testplan_tcversions", "testplan_id", plan, "tcversion_id", reset);
            Add("testplan_tcversions", "testplan_id", plan, "tcversion_id", fade);
            // Reset already passed in Build 2, and fade has no execution yet.
            Add("executions", "build_id", build, "testplan_id", plan, "tcversion_id", reset, "status", "p");
            // The five answers fill the connect dialog's text boxes in tab order; the last is the
            // login that makes the inserted tester the current user.
            Desktop.Run(TestLinkMySQL.Instance.ConnectStartDialog, new[] { "localhost", "testlink", "testlink", "testlink", "tester" + tag });
        }

        private int Add(string table, params object[] columnsAndValues)
        {
            // Even positions are column names and odd positions their values. For example,
            // Add("builds", "testplan_id", plan, "name", "Build 2") inserts into builds
            // (testplan_id,name) with parameters @testplan_id and @name.
            string[] columns = columnsAndValues.Where((c, i) => i % 2 == 0).Cast<string>().ToArray();
            MySqlCommand insert = new MySqlCommand("INSERT INTO `" + table + "` (" + string.Join(",", columns) + ") VALUES (" + string.Join(",", columns.Select(c => "@" + c)) + ")", db);
            for (int i = 0; i < columns.Length; i++)
                insert.Parameters.AddWithValue("@" + columns[i], columnsAndValues[2 * i + 1]);
            insert.ExecuteNonQuery();
            // Rows are removed by their new id, or else by their first column.
            added.Add(insert.LastInsertedId > 0 ? Tuple.Create(table, "id", (object)insert.LastInsertedId) : Tuple.Create(table, columns[0], columnsAndValues[1]));
            // Returns the insert id, which is why Version and Plan return their own node ids after
            // inserting rows that carry a given id.
            return (int)insert.LastInsertedId;
        }

        private int Node(string name, int? parent, int type)
        {
            // A null parent marks the project's root node.
            return Add("nodes_hierarchy", "name", name, "parent_id", parent, "node_type_id", type);
        }

        private int Version(int testCase)
        {
            // The version is a nameless child node of the test case, and its tcversions row takes
            // that node's id, the id that plans and executions refer to.
            int version = Node("", testCase, 4);
            Add("tcversions", "id", version, "version", 1);
            return version;
        }

        private int Plan(string name)
        {
            // The plan is a node under the project, and its testplans row shares the node id.
            int node = Node(name, project, 5);
            Add("testplans", "id", node, "testproject_id", project);
            return node;
        }

        public void Dispose()
        {
            // Executions written by TestLinkLogger during a test never went through Add, so they
            // are removed by plan id in an entry added after the fixture's own rows.
            added.Add(Tuple.Create("executions", "testplan_id", (object)plan));
            foreach (Tuple<string, string, object> row in added)
                new MySqlCommand("DELETE FROM `" + row.Item1 + "` WHERE " + row.Item2 + "=@value", db) { Parameters = { new MySqlParameter("@value", row.Item3) } }.ExecuteNonQuery();
            db.Close();
        }

        private string[] Cases()
        {
            // Case ids differ on every run, so they are replaced by fade or reset to keep the
            // expected strings fixed. The last field is the status letter.
            return TestLinkReader.GetTestCaseArrayByTestPlanAndBuildID(plan, build).Select(c => string.Join(" ", c.Name, c.Id == fade ? "fade" : "reset", c.Version, c.DllName, c.IOSuite, c.ParentSuiteName, c.Status)).ToArray();
        }

        [Fact]
        public void ATesterReadsTheOpenPlanAndLogsAResult()
        {
            // The login typed into the dialog selects the user, whose id must be the one inserted.
            Assert.Equal(tester, TestLinkMySQL.Instance.GetCurrentUserID());
            Assert.Contains(project, TestLinkReader.GetAllTestProjectIDs());
            // Only the plan with an open build, and only that build.
            Assert.Equal("Plan " + tag, TestLinkReader.GetTestPlanNameByID(Assert.Single(TestLinkReader.GetTestPlanIDs(project, false))));
            Assert.Equal("Build 2", TestLinkReader.GetBuildNameByID(Assert.Single(TestLinkReader.GetBuildIDs(plan, false))));
            // Fade has no execution, so its status is n, while reset shows the p inserted for
            // Build 2.
            Assert.Equal(new[] { "Dali_102_Fade fade 1 Dali_102.dll IOSuite_" + tag + " Levels n", "Dali_102_Reset reset 1 Dali_102.dll IOSuite_" + tag + " Levels p" }, Cases());

            Desktop.Run(() =>
            {
                TestLinkLogger.Instance.Init("Plan " + tag, "Build 2");
                // Logs a failed result with a note for Dali_102_Fade under Levels in Build 2.
                TestLinkLogger.Instance.SendResult("Levels", "Dali_102_Fade", "1", "failed", "Fade took 3 s");
            });

            // The fade row now shows f.
            Assert.Equal("Dali_102_Fade fade 1 Dali_102.dll IOSuite_" + tag + " Levels f", Cases()[0]);
            // The note is stored on the execution row written for the fade version by this tester.
            MySqlCommand notes = new MySqlCommand("SELECT notes FROM executions WHERE tcversion_id=@fade AND tester_id=@tester", db) { Parameters = { new MySqlParameter("@fade", fade), new MySqlParameter("@tester", tester) } };
            Assert.Equal("Fade took 3 s", notes.ExecuteScalar());
        }

        [Fact]
        public void TheStatusFilterMatchesTheLatestResultAndNotRunWithoutOne()
        {
            // Status lists are comma separated and are matched against the latest result. Fade has
            // no result and counts as not run, while reset's latest result is passed, so only the
            // list containing passed matches it.
            Assert.Equal(new[] { true, false, true }, new[]
            {
                TestLinkReader.TestCaseMatchesStatus(plan, build, fade, "not run"),
                TestLinkReader.TestCaseMatchesStatus(plan, build, reset, "failed,not run"),
                TestLinkReader.TestCaseMatchesStatus(plan, build, reset, "failed,passed")
            });
        }
    }
}
