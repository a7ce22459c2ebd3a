using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    public class TimerStartException : ApplicationException
    {
        public TimerStartException(string message): base(message) { }
    }
    public class TestCase
    {
        public int Id { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public string IOSuite { get; set; }
        public string Status { get; set; }
        public string DllName { get; set; }
        public int ParentSuiteID { get; set; }
        public string ParentSuiteName { get; set; }
        public bool Checked { get; set; }

        public TestCase() { }
        public TestCase(string name, int id, int version, string iosuite, string dllname, int ParentSuiteID, string ParentSuiteName, string Status)
        {
            Name = name;
            IOSuite = iosuite;
            Id = id;
            Version = version;
            DllName = dllname;
            this.ParentSuiteID = ParentSuiteID;
            this.ParentSuiteName = ParentSuiteName;
            this.Status = Status;
        }
        /// <summary>
        /// String overload for raw query results. An id, version or parent suite id that does not
        /// parse becomes -1. A null or empty status becomes "n", meaning not executed.
        /// </summary>
        public TestCase(string name, string id, string version, string iosuite, string dllname, string ParentSuiteID, string ParentSuiteName, string Status)
        {
            Name = name;
            IOSuite = iosuite;
            int outTemp = -1;

            if (int.TryParse(id, out outTemp))
            {
                Id = outTemp;
            }
            else
            {
                Id = -1;
            }
            if (int.TryParse(version, out outTemp))
            {
                Version = outTemp;
            }
            else
            {
                Version = -1;
            }
            DllName = dllname;

            if (int.TryParse(ParentSuiteID, out outTemp))
            {
                this.ParentSuiteID = outTemp;
            }
            else
            {
                this.ParentSuiteID = -1;
            }
            this.ParentSuiteName = ParentSuiteName;

            if (Status == null || Status == "")
            {
                this.Status = "n";
            }
            else
            {
                this.Status = Status;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class NameIdPair
    {
        public NameIdPair(string name, int id)
        {
            Name = name;
            Id = id;
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }

    public static class TestLinkReader
    {
        static Uri url;

        public static Uri Url
        {
            get { return url;  }
            set {
                url = value;
            }
        }

        #region GetQueryResults
        /// <summary>
        /// Gets the TestProject IDs of the TestLink DB the application is connected to
        /// </summary>
        /// <returns>int[] Array of all the TestproejctIDs</returns>
        public static int[] GetAllTestProjectIDs()
        {
            // Starts as an empty array, so callers get an empty array rather than null when
            // nothing is filled in.
            int[] projectIDs = new int[0];
            TestLinkMySQL.Instance.GetIntListFromQuery("SELECT `id` FROM `testprojects` ORDER BY `id` DESC",ref projectIDs);
            return projectIDs;
        }


        /// <summary>
        /// Get the Name included in the nodes_hierarchy DB entry according to the id column
        /// </summary>
        /// <param name="testProjectID">ID of the testproject node (needs default_testproject_id value at table settings)</param>
        /// <returns>string the name of the test project</returns>
        public static string GetTestProjectNameByID(int testProjectID)
        {
            string foundTestProjectName = null;
            TestLinkMySQL.Instance.GetStringFromQuery ("SELECT `name` FROM `nodes_hierarchy` WHERE id=" + testProjectID.ToString(),ref foundTestProjectName);
            return foundTestProjectName;
        }

        /// <summary>
        /// Get the IDs for all TestPlan node with parent = TestProject node from DB testlink
        /// </summary>
        /// <param name="testProjectID">Has to be ID of a Test Project Node!</param>
        /// <returns>An Array of IDs for all Test Plans with parent = ID of TestProject</returns>
        public static int[] GetTestPlanIDs(int testProjectID)
        {
            return GetTestPlanIDs(testProjectID, true);
        }

        public static int[] GetTestPlanIDs(int testProjectID,bool showAllBuilds)
        {
            int[] testPlanIDs = new int[0];
            if (showAllBuilds)
            {
                TestLinkMySQL.Instance.GetIntListFromQuery("SELECT `id` FROM `testplans` WHERE testproject_id=" + testProjectID.ToString() + " ORDER BY `id` DESC", ref testPlanIDs);
            }
            else
            {
                // Keeps only plans with at least one active, open build. DISTINCT stops a plan
                // with several such builds from appearing more than once.
                TestLinkMySQL.Instance.GetIntListFromQuery("SELECT DISTINCT testplans.id FROM `testplans` LEFT JOIN `builds` ON testplans.id = builds.testplan_id WHERE testplans.testproject_id=" + testProjectID.ToString() + " AND builds.active=1 AND builds.is_open=1 ORDER BY testplans.id DESC", ref testPlanIDs);
            }
            return testPlanIDs;
        }

        /// <summary>
        /// Get the Name included in the nodes_hierarchy DB entry according to the id column
        /// </summary>
        /// <param name="testPlanID">ID of the testplan node</param>
        /// <returns>string the name of the test plan</returns>
        public static string GetTestPlanNameByID(int testPlanID)
        {
            string foundTestPlanName = null;
            TestLinkMySQL.Instance.GetStringFromQuery("SELECT `name` FROM `nodes_hierarchy` WHERE id=" + testPlanID.ToString(), ref foundTestPlanName);
            return foundTestPlanName;
        }

        /// <summary>
        /// Get the IDs for all Builds of the test plan from DB testlink
        /// </summary>
        /// <param name="testPlanID">has to be ID of a Test Plan Node!</param>
        /// <returns>An Array of IDs for all Builds</returns>
        public static int[] GetBuildIDs(int testPlanID)
        {
            return GetBuildIDs(testPlanID, true);
        }

       public static int[] GetBuildIDs(int testPlanID,bool showAllBuilds)
        {
            int[] buildIDs = new int[0];
            // By default only active, open builds are listed. showAllBuilds clears the filter.
            string activeAndOpenFilter = " AND active=1 AND is_open=1";
            if (showAllBuilds)
            {
                activeAndOpenFilter = "";
            }
            TestLinkMySQL.Instance.GetIntListFromQuery("SELECT `id` FROM `builds` WHERE testplan_id=" + testPlanID.ToString() + activeAndOpenFilter + " ORDER BY `id` DESC", ref buildIDs);
            return buildIDs;
        }

        /// <summary>
        /// Get the Name of the build according to the id column
        /// </summary>
        /// <param name="buildID">ID of the build node</param>
        /// <returns>string the name of the build</returns>
        public static string GetBuildNameByID(int buildID)
        {
            string foundTestBuildName = null;
            TestLinkMySQL.Instance.GetStringFromQuery("SELECT `name` FROM `builds` WHERE id=" + buildID.ToString(), ref foundTestBuildName);
            return foundTestBuildName;
        }

        /// <summary>
        /// Get the IDs for all TestCase version nodes linked to the test plan from DB testlink
        /// </summary>
        /// <param name="testPlanID">Has to be the ID of a TestPlan Node!</param>
        /// <returns>An Array of IDs for all TestCase versions of the test plan</returns>
        public static int[] GetTestCaseIDs(int testPlanID)
        {
            int[] testCaseIDs = new int[0];
            // Returns version node ids, ordered by the owning test case name, not by id.
            TestLinkMySQL.Instance.GetIntListFromQuery("SELECT testplan_tcversions.tcversion_id FROM `testplan_tcversions` LEFT JOIN `nodes_hierarchy` tcversionNodes ON testplan_tcversions.tcversion_id = tcversionNodes.id LEFT JOIN `nodes_hierarchy` testCaseNodes ON testCaseNodes.id = tcversionNodes.parent_id WHERE testplan_id=" + testPlanID.ToString() + " ORDER BY testCaseNodes.name ASC", ref testCaseIDs);
            return testCaseIDs;
        }

        /// <summary>
        /// Get the Name included in the nodes_hierarchy DB entry according to the id column
        /// </summary>
        /// <param name="testCaseID">ID of the test case node (needs default_testcase_id value at table settings)</param>
        /// <returns>string the name of the test case</returns>
        public static string GetTestCaseNameByID(int testCaseID)
        {
            string foundTestCaseName = null;
            // The id passed in is a version node id. The name is read from its parent test case
            // node.
            TestLinkMySQL.Instance.GetStringFromQuery("SELECT testCaseNodes.name FROM `nodes_hierarchy` testCaseNodes LEFT JOIN `nodes_hierarchy` tcversionNodes ON tcversionNodes.parent_id = testCaseNodes.id WHERE tcversionNodes.id=" + testCaseID.ToString(), ref foundTestCaseName);
            return foundTestCaseName;
        }

        public static TestCase[] GetTestCaseArrayByTestPlanAndBuildID(int testPlanID, int buildID)
        {
            TestCase[] outPut = null;
            List<TestCase> testCases = new List<TestCase>();
            string latestExecutionIds = TestLinkMySQL.Instance.CreateCommaSeparatedFromIntArray(TestLinkMySQL.Instance.GetLatestExecutionIDs(testPlanID, buildID));
            string notExecutedVersionIds = TestLinkMySQL.Instance.CreateCommaSeparatedFromIntArray(TestLinkMySQL.Instance.GetNotExecutedTcVersionIDs(buildID));
            string filterQueryExecutions = string.Empty;

            // Two id lists feed the filter: latest execution ids, and version ids with no
            // execution in this build. When both are present they are ORed. When one is empty,
            // only the other is used.
            if (!string.IsNullOrEmpty(latestExecutionIds) && !string.IsNullOrEmpty(notExecutedVersionIds))
            {
                filterQueryExecutions = "(tcversionNodes.node_type_id = 4 AND testplan_tcversions.testplan_id=" + testPlanID.ToString() + " AND executions.id IN (" + latestExecutionIds + ")) OR (tcversionNodes.node_type_id = 4 AND testplan_tcversions.testplan_id=" + testPlanID.ToString() + " AND tcversionNodes.id IN (" + notExecutedVersionIds + "))";
            }
            else if (!string.IsNullOrEmpty(notExecutedVersionIds))
            {
                filterQueryExecutions = "(tcversionNodes.node_type_id = 4 AND testplan_tcversions.testplan_id=" + testPlanID.ToString() + " AND tcversionNodes.id IN (" + notExecutedVersionIds + "))";
            }
            else if (!string.IsNullOrEmpty(latestExecutionIds))
            {
                filterQueryExecutions = "(tcversionNodes.node_type_id = 4 AND testplan_tcversions.testplan_id=" + testPlanID.ToString() + " AND executions.id IN (" + latestExecutionIds + "))";
            }
            else
            {
                // Both lists are empty here, so this returns null, not an empty array. Callers
                // must handle null. Null is also returned when the query call reports failure.
                return outPut;
            }

            // parent3TestSuiteNodes is the suite three levels above the test case, so its name
            // fills IOSuite. The executions join is limited to the given build and the row's plan,
            // so unexecuted versions still come back, with NULL execution columns.
            string query = "SELECT testCaseNodes.name,tcversionNodes.id,tcversions.version,parent3TestSuiteNodes.name,parentTestSuiteNodes.id,parentTestSuiteNodes.name,executions.id,executions.status FROM `testplan_tcversions` LEFT JOIN `nodes_hierarchy` tcversionNodes ON testplan_tcversions.tcversion_id = tcversionNodes.id LEFT JOIN `nodes_hierarchy` testCaseNodes ON tcversionNodes.parent_id = testCaseNodes.id LEFT JOIN `tcversions` ON tcversions.id = tcversionNodes.id LEFT JOIN `nodes_hierarchy` parentTestSuiteNodes ON testCaseNodes.parent_id = parentTestSuiteNodes.id LEFT JOIN `nodes_hierarchy` parent2TestSuiteNodes ON parentTestSuiteNodes.parent_id = parent2TestSuiteNodes.id LEFT JOIN `nodes_hierarchy` parent3TestSuiteNodes ON parent2TestSuiteNodes.parent_id = parent3TestSuiteNodes.id LEFT JOIN `executions` ON (executions.tcversion_id = tcversionNodes.id AND executions.testplan_id = testplan_tcversions.testplan_id AND executions.build_id=" + buildID.ToString() + ") WHERE (" + filterQueryExecutions + ") ORDER BY testCaseNodes.name";
            string[] cells = new string[0];
            if (TestLinkMySQL.Instance.GetStringListFromQuery(query, ref cells))
            {
                // The query returns one flat array with 8 strings per row, in SELECT column order.
                // Example: 16 strings give 2 test cases. Offset 6 (executions.id) is read but not
                // passed on; offset 7 is the status.
                for (int i = 0; i < cells.Length; i += 8)
                {
                    // The DLL name comes from the test case name through the prefix rules in
                    // GetTestCaseDllNameByTestName. It is not read from the database.
                    testCases.Add(new TestCase(cells[i], cells[i + 1], cells[i + 2], cells[i + 3], GetTestCaseDllNameByTestName(cells[i]), cells[i + 4], cells[i + 5], cells[i + 7]));
                }
                outPut = testCases.ToArray();
            }
            return outPut;
        }

        /// <summary>
        /// Get the ID of the parent test suite node according to the id column
        /// </summary>
        /// <param name="testCaseID">Id of the test case node (here the testcase is linked to test results according to the testlink db structure)</param>
        /// <returns>test suite ID of the testcase->  node type has to be test case or its a wrong usage of this function!</returns>
        public static int GetTestCaseParentSuiteByID(int testCaseID)
        {
            int foundTestCaseParentSuiteID = -1;
            // Goes from version to test case to suite. The result stays -1 when nothing is found,
            // which ends the ancestor walks in the callers.
            TestLinkMySQL.Instance.GetIntFromQuery("SELECT DISTINCT parentTestSuiteNodes.id FROM `nodes_hierarchy` parentTestSuiteNodes LEFT JOIN `nodes_hierarchy` testCaseNodes ON testCaseNodes.parent_id = parentTestSuiteNodes.id LEFT JOIN `nodes_hierarchy` tcversionNodes ON tcversionNodes.parent_id = testCaseNodes.id WHERE tcversionNodes.id = " + testCaseID.ToString() + " ORDER BY parentTestSuiteNodes.id", ref foundTestCaseParentSuiteID);
            return foundTestCaseParentSuiteID;
        }

        /// <summary>
        /// Get the Name of the parent TestSuite of the test case included in the nodes_hierarchy DB entry
        /// </summary>
        /// <param name="testCaseID">ID of the test case node (needs default_testcase_id value at table settings)</param>
        /// <returns>name of the test suite which has its ID as parentID for the testcase</returns>
        public static string GetTestCaseParentSuiteNameByID(int testCaseID)
        {
            string foundTestCaseParentSuite = null;
            // If the parent lookup gives -1, the name query runs for id -1, and the result is
            // whatever that lookup leaves in place.
            int testCaseParentID = GetTestCaseParentSuiteByID(testCaseID);
            TestLinkMySQL.Instance.GetStringFromQuery("SELECT `name` FROM `nodes_hierarchy` WHERE id=" + testCaseParentID.ToString(), ref foundTestCaseParentSuite);
            return foundTestCaseParentSuite;
        }

        /// <summary>
        /// validate if testcase has Parent with testSuiteName within its Parent Path
        /// </summary>
        /// <param name="testCaseID">Id of test case whose parent ist to be validated</param>
        /// <param name="testPlanName">name of test plan to find within parent nodes</param>
        /// <returns>true if testPlanName is part of any Parent Node Name</returns>
        public static bool TestCaseHasParentTestPlanName(int testCaseID, string testPlanName)
        {
            bool hasParent = false;
            string foundTestSuiteName = null;
            int id = GetTestCaseParentSuiteByID(testCaseID);

            // Walks up the node tree from the direct parent suite and stops when GetParentID
            // returns -1. The first ancestor whose name matches wins.
            while (id != -1)
            {
                TestLinkMySQL.Instance.GetStringFromQuery("SELECT `name` FROM `nodes_hierarchy` WHERE id=" + id.ToString(),ref foundTestSuiteName);
                // testPlanName goes into the pattern unescaped, so regex metacharacters in it act
                // as pattern syntax. A null name from the lookup makes Regex.IsMatch throw.
                if (Regex.IsMatch(foundTestSuiteName, ".*" + testPlanName + ".*"))
                {
                   hasParent = true;
                   break;
                }
                id = TestLinkMySQL.Instance.GetParentID(id);
            }
            return hasParent;
        }

        /// <summary>
        /// validate if testcase has the specific name somewhere within its name
        /// </summary>
        /// <param name="testCaseID">Id of test case whose name is to be validated</param>
        /// <param name="testcaseNameFilter">string to find within the test case name</param>
        /// <returns>true if testcaseNameFilter is part of the test case name</returns>
        public static bool TestCaseHasStringInName(int testCaseID, string testcaseNameFilter)
        {
            bool hasString = false;
            // The filter is used as a regex, not a literal substring. The method throws when the
            // name lookup returns null.
            if (Regex.IsMatch(GetTestCaseNameByID(testCaseID), ".*" + testcaseNameFilter + ".*"))
            {
                hasString = true;
            }
            return hasString;
        }

        /// <summary>
        /// validate if testcase matches the set status
        /// </summary>
        /// <param name="testCaseID">Id of test case whose status is to be validated</param>
        /// <param name="statusFilter">comma separated list of status names to match</param>
        /// <returns>true if the latest status of the test case is one of the status filter</returns>
        public static bool TestCaseMatchesStatus(int testPlanID,int buildID, int testCaseID, string statusFilter)
        {
            bool hasStatus = false;

            // Each comma-separated entry is mapped to its short status code. The result is true
            // when the latest status equals any of the codes exactly. Entries are not trimmed, so
            // " failed" is mapped with its leading space.
            string[] splitStatusFilter = statusFilter.Split(',');
            string[] statusShortFilter = new string[splitStatusFilter.Length];
            for (int i = 0; i < splitStatusFilter.Length; i++)
            {
                statusShortFilter[i] = TestLinkMySQL.Instance.GetShortExecutionStatus(splitStatusFilter[i]);
            }

            // A version with no execution in this plan and build reports "n". So a filter that
            // maps to "n" selects unexecuted cases.
            string statusString = GetTestCaseStatusByID(testCaseID, testPlanID, buildID);

            foreach (string shortstatus in statusShortFilter)
            {
                if (shortstatus == statusString)
                {
                    hasStatus = true;
                }
            }
            return hasStatus;
        }

        /// <summary>
        /// True only when every listed keyword is attached to the test case that owns this version.
        /// After the first missing keyword, the remaining ones are not queried.
        /// </summary>
        public static bool TestCaseHasMustHaveKeywords(int testCaseID, string mustHaveKeywordsFilter)
        {
            bool hasKeywords = true;
            string foundTestKeyword = null;
            // Splitting an empty filter gives one empty keyword. It is looked up like any other.
            foreach (string keyword in mustHaveKeywordsFilter.Split(','))
            {
                if (hasKeywords)
                {
                    foundTestKeyword = null;
                    // Keywords hang off the test case node, not the version node. That is why the
                    // version id is first joined to its parent.
                    TestLinkMySQL.Instance.GetStringFromQuery("SELECT DISTINCT testCaseNodes.id FROM `nodes_hierarchy` tcversionNodes LEFT JOIN `nodes_hierarchy` testCaseNodes ON tcversionNodes.parent_id = testCaseNodes.id  JOIN `testcase_keywords`  ON testCaseNodes.id = testcase_keywords.testcase_id JOIN `keywords` ON testcase_keywords.keyword_id = keywords.id WHERE tcversionNodes.id=" + testCaseID.ToString() + " AND keywords.keyword=\"" + MySqlHelper.EscapeString(keyword) + "\"", ref foundTestKeyword);
                    if (foundTestKeyword == null)
                    {
                        hasKeywords = false;
                    }
                }
            }
            return hasKeywords;
        }

        /// <summary>
        /// True only when none of the listed keywords is attached. The first one found ends the
        /// querying.
        /// </summary>
        public static bool TestCaseHasShallNotHaveKeywords(int testCaseID, string shallNotHaveKeywordsFilter)
        {
            bool hasNone = true;
            string foundTestKeyword = null;
            foreach (string keyword in shallNotHaveKeywordsFilter.Split(','))
            {
                if (hasNone)
                {
                    foundTestKeyword = null;
                    TestLinkMySQL.Instance.GetStringFromQuery("SELECT DISTINCT testCaseNodes.id FROM `nodes_hierarchy` tcversionNodes LEFT JOIN `nodes_hierarchy` testCaseNodes ON tcversionNodes.parent_id = testCaseNodes.id  JOIN `testcase_keywords`  ON testCaseNodes.id = testcase_keywords.testcase_id JOIN `keywords` ON testcase_keywords.keyword_id = keywords.id WHERE tcversionNodes.id=" + testCaseID.ToString() + " AND keywords.keyword=\"" + MySqlHelper.EscapeString(keyword) + "\"", ref foundTestKeyword);
                    if (foundTestKeyword != null)
                    {
                        hasNone = false;
                    }
                }
            }
            return hasNone;
        }


        /// <summary>
        /// Unlike the keyword filters, one matching field/value pair is enough: the pairs are ORed.
        /// </summary>
        public static bool TestCaseHasMustHaveCustomFields(int testCaseID, string mustHaveCustomFieldsFilter)
        {
            bool hasCustomField = false;
            string foundTestCustomField = null;
            foreach (string customFieldAndValueString in mustHaveCustomFieldsFilter.Split(','))
            {
                // Each entry is "name<->value". Example: "Env<->Lab" gives key "Env" and value
                // "Lab". Both patterns are greedy, so with two separators the split happens at the
                // last one. An entry without "<->" leaves key and value both equal to the whole
                // entry.
                string key = Regex.Replace(customFieldAndValueString, @"(.*)<->.*", "$1");
                string value = Regex.Replace(customFieldAndValueString, @".*<->(.*)", "$1");
                if (!hasCustomField)
                {
                    foundTestCustomField = null;
                    // Custom field values are matched on the test case node and must equal the
                    // value exactly.
                    TestLinkMySQL.Instance.GetStringFromQuery("SELECT DISTINCT testCaseNodes.id FROM `nodes_hierarchy` tcversionNodes LEFT JOIN `nodes_hierarchy` testCaseNodes ON tcversionNodes.parent_id = testCaseNodes.id  LEFT JOIN `cfield_design_values`  ON testCaseNodes.id = cfield_design_values.node_id LEFT JOIN `custom_fields`  ON cfield_design_values.field_id = custom_fields.id  WHERE tcversionNodes.id=" + testCaseID.ToString() + " AND custom_fields.name = \"" + MySqlHelper.EscapeString(key) + "\" AND cfield_design_values.value = \"" + MySqlHelper.EscapeString(value) + "\" ", ref foundTestCustomField);
                    if (foundTestCustomField != null)
                    {
                        hasCustomField = true;
                    }
                }
            }
            return hasCustomField;
        }
        /// <summary>
        /// True only when no listed field/value pair matches. The first match ends the querying.
        /// </summary>
        public static bool TestCaseHasShallNotHaveCustomFields(int testCaseID, string shallNotHaveCustomFieldsFilter)
        {
            bool hasNone = true;
            string foundTestCustomField = null;
            foreach (string customFieldAndValueString in shallNotHaveCustomFieldsFilter.Split(','))
            {
                string key = Regex.Replace(customFieldAndValueString, @"(.*)<->.*", "$1");
                string value = Regex.Replace(customFieldAndValueString, @".*<->(.*)", "$1");
                if (hasNone)
                {
                    foundTestCustomField = null;
                    TestLinkMySQL.Instance.GetStringFromQuery("SELECT DISTINCT testCaseNodes.id FROM `nodes_hierarchy` tcversionNodes LEFT JOIN `nodes_hierarchy` testCaseNodes ON tcversionNodes.parent_id = testCaseNodes.id  LEFT JOIN `cfield_design_values`  ON testCaseNodes.id = cfield_design_values.node_id LEFT JOIN `custom_fields`  ON cfield_design_values.field_id = custom_fields.id  WHERE tcversionNodes.id=" + testCaseID.ToString() + " AND custom_fields.name = \"" + MySqlHelper.EscapeString(key) + "\" AND cfield_design_values.value = \"" + MySqlHelper.EscapeString(value) + "\" ", ref foundTestCustomField);
                    if (foundTestCustomField != null)
                    {
                        hasNone = false;
                    }
                }
            }
            return hasNone;
        }

        /// <summary>
        /// Helperfunction for Pathfinding. Finds the IOsuite somewhere inside the parent node names of testcase
        /// </summary>
        /// <param name="testCaseID">ID of the test case node</param>
        /// <returns>Name of the parent test suite IOsuite.. node. Null if there is no IOsuite node as parent.</returns>
        public static string GetTestCaseIOsuiteByID(int testCaseID)
        {
            string foundTestSuiteName = null;
            string testIOSuiteName = null;
            int id = GetTestCaseParentSuiteByID(testCaseID);

            // Returns the nearest ancestor whose name starts with "IOSuite" (case-sensitive).
            // Returns null when the walk reaches -1 without a match.
            while (id != -1)
            {
                TestLinkMySQL.Instance.GetStringFromQuery("SELECT `name` FROM `nodes_hierarchy` WHERE id=" + id.ToString(), ref foundTestSuiteName);
                if (Regex.IsMatch(foundTestSuiteName, "^IOSuite.*"))
                {
                    testIOSuiteName = foundTestSuiteName;
                    break;
                }
                id = TestLinkMySQL.Instance.GetParentID(id);
            }
            return testIOSuiteName;
        }

        /// <summary>
        /// Returns the latest status of a test case by the TestCase Id
        /// </summary>
        /// <param name="testCaseID">testcase ID</param>
        /// <returns>status string n,p or f</returns>
        public static string GetTestCaseStatusByID(int testCaseID,int testPlanID, int buildID)
        {
            string foundStatus = null;
            int foundID = -1;

            // MAX(id) picks the most recent execution of this version in the given build and plan.
            // foundID stays -1 when nothing is written back, and then the status is "n".
            TestLinkMySQL.Instance.GetIntFromQuery("SELECT MAX(id) FROM `executions` WHERE tcversion_id=" + testCaseID.ToString() + " AND build_id=" + buildID.ToString() + " AND testplan_id=" + testPlanID.ToString(), ref foundID);
            if (foundID != -1)
            {
                TestLinkMySQL.Instance.GetStringFromQuery("SELECT status FROM `executions` WHERE id=" + foundID.ToString(), ref foundStatus);
            }
            else
            {
                foundStatus = "n";
            }
            return foundStatus;
        }

        /// <summary>
        /// Returns null when the version id has no test case name, instead of passing null on.
        /// </summary>
        public static string GetTestCaseDllNameByID(int testCaseID)
        {
            string testcaseName = GetTestCaseNameByID(testCaseID);
            if (testcaseName == null)
            {
                return null;
            }
            else
            {
                return GetTestCaseDllNameByTestName(testcaseName);
            }
        }

        /// <summary>
        /// Maps a test case name to the library file that runs it, by name prefix. The name must
        /// not be null, because IndexOf would throw. Every check is a prefix test, since
        /// IndexOf(...) == 0 means the name starts with that text.
        /// </summary>
        public static string GetTestCaseDllNameByTestName(string TestCaseName)
        {
            // The longer "...Ed2" prefix must be checked before its shorter prefix in the next
            // branch. Otherwise those names would map to the wrong DLL.
            if (TestCaseName.IndexOf("ZentevikEd2", StringComparison.Ordinal) == 0 || TestCaseName.IndexOf("DaliEd2_Extended", StringComparison.Ordinal) == 0)
            {
                return "DaliEd2_TestZentevik.dll";
            }
            else if (TestCaseName.IndexOf("Dali_Extended", StringComparison.Ordinal) == 0 || TestCaseName.IndexOf("Zentevik", StringComparison.Ordinal) == 0)
            {
                return "Dali_TestZentevik.dll";
            }
            else if (TestCaseName.IndexOf("DaliEd2_102", StringComparison.Ordinal) == 0)
            {
                return "DaliEd2_102.dll";
            }
            else if (TestCaseName.IndexOf("DaliEd2_101", StringComparison.Ordinal) == 0)
            {
                return "DaliEd2_101.dll";
            }

            // Fallback for names like "Dali_102_Foo", which give "Dali_102.dll". The part between
            // "Dali_" and the next underscore may be empty but holds no underscore. Names such as
            // "DaliEd2_103_x" do not match and give null.
            Regex re = new Regex(@"^(Dali_[^_]*)_.*");
            Match m = re.Match(TestCaseName);
            if (m.Success)
            {
                return m.Groups[1].Value + ".dll";
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
