/*
 * Builds HTML fragments for a test-execution report. The summary, name-list, detail and issue
 * methods all read the shared XRAYRestApi.Instance.TestCasesList, which must already hold the test
 * cases of the chosen build. The detail, history and issue sections call XRAYRestApi, XRAYReader
 * or XRAYJiraTicket once per item, either awaiting each call or blocking on it. The requirement
 * sections instead take a prebuilt dictionary with PASS, FAIL and OTHERS entries. Each method
 * returns a string fragment, or an N.A placeholder when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;



namespace DraviRix.Utilities
{
    public class XRAYReportGenerator
    {

        /// <summary>
        /// The class holds no state of its own; this instance is just an access point, and all data
        /// comes from XRAYRestApi.Instance.
        /// </summary>
        public static readonly XRAYReportGenerator Instance = new XRAYReportGenerator();

        /// <summary>
        /// Counts the test cases in TestCasesList by status and renders the totals as a short HTML
        /// list.
        /// </summary>
        public string GetExecutionSummaryAsHTML(XRAYNameIdPair build)
        {
            int nrPassed = 0;
            int nrPassedWithWarnings = 0;
            int nrFailed = 0;
            int nrBlocked = 0;
            int nrSkipped = 0;
            int nrTotal = 0;
            int nrNotRun = 0;

            string buildName = build.Name;

            foreach (XRAYTestCase test in XRAYRestApi.Instance.TestCasesList)
            {
                nrTotal++;
                if (test.Status == "PASS")
                {
                    nrPassed++;
                }
                else if (test.Status == "FAIL")
                {
                    nrFailed++;
                }
                else if (test.Status == "SKIPPED")
                {
                    nrSkipped++;
                }
                else if (test.Status == "BLOCKED")
                {
                    nrBlocked++;
                }
                else if (test.Status == "PASS_WITH_WARNINGS")
                {

                    nrPassedWithWarnings++;
                }
                else
                {
                    nrNotRun++;
                }
            }

            string retVal;
            // Only the build name is HTML-encoded; the counts are plain integers.
            retVal = "Build name : " + WebUtility.HtmlEncode(buildName) + "<br/>";
            retVal += "<br/>";
            retVal += "Total number of test cases : " + nrTotal.ToString() + "<br/>";
            retVal += "<ul>";
            retVal += "<li>" + "passed=" + nrPassed.ToString() + "</li>";
            retVal += "<li>" + "passed with warnings=" + nrPassedWithWarnings.ToString() + "</li>";
            retVal += "<li>" + "failed=" + nrFailed.ToString() + "</li>";
            retVal += "<li>" + "blocked=" + nrBlocked.ToString() + "</li>";
            retVal += "<li>" + "skipped=" + nrSkipped.ToString() + "</li>";
            retVal += "<li>" + "not run=" + nrNotRun.ToString() + "</li>";
            retVal += "</ul>";

            return retVal;

        }


        /// <summary>
        /// Lists each test whose status equals status exactly, shown as "Name (Version)", or
        /// returns &lt;p&gt;N.A&lt;/p&gt; when none match.
        /// </summary>
        public string GetExecutionsNamesAsHTML(XRAYNameIdPair build, string status)
        {


            string result = "<ul>";


            // The found flag tells an empty result apart from a list with items, since result
            // always holds the <ul> tags.
            bool found = false;


            foreach (XRAYTestCase test in XRAYRestApi.Instance.TestCasesList)
            {
                if (test.Status == status)
                {
                    found = true;
                    // Name and version are encoded together as one string, so any markup in either
                    // one appears as text.
                    result += "<li>" + WebUtility.HtmlEncode(test.Name + " (" + test.Version + ")") + "</li>";
                }
            }

            result += "</ul>";

            if (!found)
            {
                return "<p>N.A</p>";
            }

            return result;
        }


        /// <summary>
        /// These wrappers only fix the status string, which must match the statuses stored in
        /// TestCasesList exactly.
        /// </summary>
        public string GetPassedExecutionsNamesAsHTML(XRAYNameIdPair build)
        {
            return GetExecutionsNamesAsHTML(build, "PASS");
        }


        public string GetFailedExecutionsNamesAsHTML(XRAYNameIdPair build)
        {
            return GetExecutionsNamesAsHTML(build, "FAIL");
        }


        public string GetSkippedExecutionsNamesAsHTML(XRAYNameIdPair build)
        {
            return GetExecutionsNamesAsHTML(build, "SKIPPED");
        }


        public string GetBlockedExecutionsNamesAsHTML(XRAYNameIdPair build)
        {
            return GetExecutionsNamesAsHTML(build, "BLOCKED");
        }


        public string GetPassWithWarningsExecutionsNamesAsHTML(XRAYNameIdPair build)
        {
            return GetExecutionsNamesAsHTML(build, "PASS_WITH_WARNINGS");
        }


        public string GetNotRunExecutionsNamesAsHTML(XRAYNameIdPair build)
        {
            return GetExecutionsNamesAsHTML(build, "TODO");
        }

        /// <summary>
        /// Collects the tests with the given status, then fetches execution details for each one in
        /// list order and renders one bordered table per test.
        /// </summary>
        public async Task<string> GetExecutionsDetailsPerStatusAsHTML(XRAYNameIdPair build, string status)
        {

            List<XRAYTestCase> testCases = new List<XRAYTestCase>();
            string retVal = "";

            foreach (XRAYTestCase test in XRAYRestApi.Instance.TestCasesList)
            {
                if (test.Status == status)
                {
                    testCases.Add(test);
                }
            }


            // Returns the placeholder before any remote call when no test has this status.
            if (testCases == null || testCases.Count <= 0)
            {
                return "<p>N.A</p>";
            }

            foreach (XRAYTestCase testCase in testCases)
            {
                // Details are awaited one test at a time, which means one fetch per matching test,
                // in sequence.
                XRAYExecutionDetails executionDetails =
                    await XRAYRestApi.Instance.GetExecutionDetails(testCase, build);

                retVal += "<table border=\"1\">";
                // Test case name, result and list items are HTML-encoded. The output notes and the
                // optional text rows are inserted as they are, so those values must already be
                // HTML.
                retVal += "<tr><td><b>Test case: </b>" + WebUtility.HtmlEncode(executionDetails.TestCaseName) + "</td></tr>";
                retVal += "<tr><td><b>Result: </b>" + WebUtility.HtmlEncode(executionDetails.Result) + "</td></tr>";
                retVal += "<tr><td><b>Test output:</b><br/>" + executionDetails.TestOutputNotes + "</td></tr>";


                // Each optional row appears only when its value is neither null nor empty. The
                // output row at the top is always written.
                if (executionDetails.PreCondition != null && executionDetails.PreCondition != "")
                {
                    retVal += "<tr><td><b>Pre Condition:</b><br/>" + executionDetails.PreCondition + "</td></tr>";
                }
                if (executionDetails.TestDescription != null && executionDetails.TestDescription != "")
                {
                    retVal += "<tr><td><b>Test description:</b><br/>" + executionDetails.TestDescription + "</td></tr>";
                }
                if (executionDetails.PostCondition != null && executionDetails.PostCondition != "")
                {
                    retVal += "<tr><td><b>Post Condition:</b><br/>" + executionDetails.PostCondition + "</td></tr>";
                }
                if (executionDetails.Summary != null && executionDetails.Summary != "")
                {
                    retVal += "<tr><td><b>Summary:</b><br/>" + executionDetails.Summary + "</td></tr>";
                }
                // A list row appears only for a non-null, non-empty array; each entry becomes an
                // encoded list item.
                if (executionDetails.RelatedRequirements != null && executionDetails.RelatedRequirements.Length != 0)
                {
                    retVal += "<tr><td><b>Related requirements:</b><br/><ul>";
                    foreach (string requirement in executionDetails.RelatedRequirements)
                    {
                        retVal += "<li>" + WebUtility.HtmlEncode(requirement) + "</li>";

                    }
                    retVal += "</ul></td></tr>";
                }
                if (executionDetails.RelatedTickets != null && executionDetails.RelatedTickets.Length != 0)
                {
                    retVal += "<tr><td><b>Related Tickets:</b><br/><ul>";
                    foreach (string ticket in executionDetails.RelatedTickets)
                    {
                        retVal += "<li>" + WebUtility.HtmlEncode(ticket) + "</li>";
                    }
                    retVal += "</ul></td></tr>";
                }
                // The breaks after each table keep consecutive tests visually apart.
                retVal += "</table><br/><br/><br/>";
            }

            return retVal;


        }


        /// <summary>
        /// Blocks on the async method through Result until every detail fetch finishes; a failure
        /// surfaces wrapped in an AggregateException. The three methods below work the same way.
        /// </summary>
        public string GetPassedWithWarningsExecutionsDetailsAsHTML(XRAYNameIdPair build)
        {

            return GetExecutionsDetailsPerStatusAsHTML(build, "PASS_WITH_WARNINGS").Result;

        }


        public string GetFailedExecutionsDetailsAsHTML(XRAYNameIdPair build)
        {


            return GetExecutionsDetailsPerStatusAsHTML(build, "FAIL").Result;

        }


        public string GetSkippedExecutionsDetailsAsHTML(XRAYNameIdPair build)
        {


            return GetExecutionsDetailsPerStatusAsHTML(build, "SKIPPED").Result;

        }


        public string GetBlockedExecutionsDetailsAsHTML(XRAYNameIdPair build)
        {


            return GetExecutionsDetailsPerStatusAsHTML(build, "BLOCKED").Result;

        }



        /// <summary>
        /// Renders one table row per test execution of the test plan, awaiting each execution's
        /// summary in turn.
        /// </summary>
        public async Task<string> GetExecutionHistoryAsHTML(XRAYNameIdPair testplan, XRAYNameIdPair build)
        {

            string retVal = "<table border=\"1\">";
            // The header order must match the cell order written for each row below: run ID,
            // total, passed, passed with warnings, failed, blocked, skipped, not run.
            retVal += "<tr><td><b>Run ID</b></td><td><b>Total</b></td><td><b>Passed</b></td><td><b>Passed with warnings</b></td><td><b>Failed</b></td><td><b>Blocked</b></td><td><b>Skipped</b></td><td><b>Not run</b></td></tr>";

            // The executions list decides both which rows appear and their order.
            XRAYNameIdPair[] executions = await XRAYReader.XRAYTestExecutionsList(testplan.Id, true);

            foreach (XRAYNameIdPair execution in executions)
            {

                XRAYBuildSummary buildSummary = await XRAYRestApi.Instance.GetBuildHistorySummary(execution.Id);

                retVal += "<tr>";
                // Only the build name is encoded; the counts are integers.
                retVal += "<td>" + WebUtility.HtmlEncode(buildSummary.buildName) + "</td>";
                retVal += "<td>" + buildSummary.nrTotal.ToString() + "</td>";
                retVal += "<td>" + buildSummary.nrPassed.ToString() + "</td>";
                retVal += "<td>" + buildSummary.nrPassedWithWarnings.ToString() + "</td>";
                retVal += "<td>" + buildSummary.nrFailed.ToString() + "</td>";
                retVal += "<td>" + buildSummary.nrBlocked.ToString() + "</td>";
                retVal += "<td>" + buildSummary.nrSkipped.ToString() + "</td>";
                retVal += "<td>" + buildSummary.nrNotRun.ToString() + "</td>";
                retVal += "</tr>";
            }

            retVal += "</table>";


            return retVal;


        }


        /// <summary>
        /// Collects the FAIL and BLOCKED tests, then gathers the distinct defect keys linked to
        /// them. It renders a Jira search link, a short list of key and summary, and a detail table
        /// per key. There are three outcomes. With no failing or blocked tests, it returns a fixed
        /// NA block. With failing tests but no defects, it returns "N.A". Otherwise it returns the
        /// full section.
        /// </summary>
        public string GetIssuesOverviewAsHTML(XRAYNameIdPair build)
        {

            string retVal = "";
            List<XRAYTestCase> testIssues = new List<XRAYTestCase>();

            // A null list is skipped and leads to the fixed NA block below.
            if (XRAYRestApi.Instance.TestCasesList != null)
            {
                foreach (XRAYTestCase test in XRAYRestApi.Instance.TestCasesList)
                {
                    if (test.Status == "FAIL" || test.Status == "BLOCKED")
                    {
                        testIssues.Add(test);
                    }
                }
            }





            if (testIssues != null && testIssues.Count > 0)
            {
                HashSet<string> defectsList = new HashSet<string>();

                foreach (XRAYTestCase testIssue in testIssues)
                {
                    // Blocks on the async defect lookup for each failing or blocked test, one test
                    // at a time.
                    string[] defects = XRAYRestApi.Instance.XRAYGetDefectsList(testIssue, build).Result;
                    foreach (string defect in defects)
                    {
                        // The set keeps each defect key once even when several tests cite it.
                        // Output order follows the set's enumeration, which HashSet does not
                        // promise to match insertion order.
                        if (!defectsList.Contains(defect))
                            defectsList.Add(defect);
                    }
                }
                if (defectsList.Count>0)
                {
                    // The closing %22 appended here ends the last quoted key, which
                    // CreateJiraOverviewLink leaves open.
                    string jiraLink = XRAYRestApi.Instance.Server + "/issues/?jql=" + CreateJiraOverviewLink(defectsList) + "%22";

                    // The whole URL is HTML-encoded so it can sit inside the href attribute.
                    retVal = "<a href=\"" + WebUtility.HtmlEncode(jiraLink) + "\">JIRA overview</a><br/><br/><b>New Issue:</b><br/>";


                    foreach (string issue in defectsList)
                    {


                        // Each XRAYJiraTicket construction makes a synchronous request. This pass
                        // and the detail pass below each fetch every key, so each defect costs two
                        // requests.
                        XRAYJiraTicket ticket = new XRAYJiraTicket(issue);
                        if (ticket.key == issue)
                        {
                            retVal += WebUtility.HtmlEncode(ticket.key) + " : " + WebUtility.HtmlEncode(ticket.summary) + "<br/>";
                        }
                    }
                    // The open and closed headings are fixed text with NA under them.
                    retVal += "<br/><b>Open Issues: </b><br/>NA<br/><br/><b>Closed Issues: </b><br/>NA<br/><br/><br/>";
                    foreach (string issue in defectsList)
                    {
                        retVal += "<table border=\"1\">";

                        XRAYJiraTicket ticket = new XRAYJiraTicket(issue);
                        if (ticket.key == issue)
                        {
                            retVal += "<tr><td><b>Ticket ID: </b>" + WebUtility.HtmlEncode(ticket.key) + "</td></tr>";
                            retVal += "<tr><td><b>Summary: </b>" + WebUtility.HtmlEncode(ticket.summary) + "</td></tr>";
                            // The description is not encoded here because WikiToHTML already
                            // encoded the source text and produced HTML.
                            retVal += "<tr><td><b>Description: </b>" + ticket.description + "</td></tr>";
                            retVal += "<tr><td><b>Found at: </b>" + WebUtility.HtmlEncode(ticket.found_version_sw) + "</td></tr>";
                            retVal += "<tr><td><b>Status: </b>" + WebUtility.HtmlEncode(ticket.status) + "</td></tr>";
                            retVal += "<tr><td><b>Component: </b>" + WebUtility.HtmlEncode(ticket.component) + "</td></tr>";
                        }
                        else
                        {
                            // for backward compatibility with old xray files
                            // (where only the issue number was mentioned in the test execution defects field)
                            MessageBox.Show("Ticket ID:" + issue + " not matched in the ticket system", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            retVal += "<tr><td><b>Ticket ID: </b>CTODALI-" + WebUtility.HtmlEncode(issue) + "</td></tr>";
                            retVal += "<tr><td><b>-> Issue ID not matched in the ticket system</b></td></tr>";
                        }

                        retVal += "</table>";
                        retVal += "<br/><br/>";

                    }
                }
                else
                {
                    // "N.A" has no <p> wrapper, unlike the placeholders in the other sections.
                    retVal = "N.A";
                }

                
            }
            else
            {
                retVal = "<br/><b>New Issues: </b><br/>NA<br/><br/><b>Open Issues: </b><br/>NA<br/><br/><b>Closed Issues: </b><br/>NA<br/><br/><br/>";
            }


            return retVal;

        }

        /// <summary>
        /// Builds the URL-encoded JQL part of the link: each key is escaped with
        /// Uri.EscapeDataString and the keys are joined with OR. For keys A-1 and B-2 it returns
        /// issuekey%20%3D%20%22A-1%22%20OR%20issuekey%20%3D%20%22B-2. The caller's trailing %22
        /// makes this decode to issuekey = "A-1" OR issuekey = "B-2". An empty set gives an empty
        /// string.
        /// </summary>
        public string CreateJiraOverviewLink(HashSet<string> defectsList)
        {
            string retVal = "";
            bool firstIteration = true;

            foreach (string defect in defectsList)
            {
                if (firstIteration)
                {
                    firstIteration = false;
                    retVal = "issuekey%20%3D%20%22" + Uri.EscapeDataString(defect);
                }
                else
                {
                    retVal += "%22%20OR%20issuekey%20%3D%20%22" + Uri.EscapeDataString(defect);
                }

            }

            return retVal;
        }

        /// <summary>
        /// AllReqs must contain the keys PASS, FAIL and OTHERS, or the lookups throw
        /// KeyNotFoundException. Each inner dictionary maps a requirement to its sub-item names. A
        /// requirement is listed here only if it appears under PASS and under neither FAIL nor
        /// OTHERS.
        /// </summary>
        public string GetPassedRequirementsAsHTML(XRAYNameIdPair build, string ignoreReq, Dictionary<String, Dictionary<String, List<String>>> AllReqs)
        {
            Dictionary<String, List<String>> PassReqs, FailReqs, OtherReqs;
            PassReqs = AllReqs["PASS"];
            FailReqs = AllReqs["FAIL"];
            OtherReqs = AllReqs["OTHERS"];

            string retVal = "<ul>";

            foreach (KeyValuePair<string, List<string>> keyValue in PassReqs)
            {
                if (!FailReqs.ContainsKey(keyValue.Key) && !OtherReqs.ContainsKey(keyValue.Key))
                {
                    // A key is kept if it contains "DALI" or does not contain ignoreReq, ignoring
                    // case in both checks. With ignoreReq "SSL", "SSL-12" is dropped while
                    // "DALI-SSL-3" and "REQ-7" are kept. An empty ignoreReq matches every key, so
                    // only keys containing "DALI" remain.
                    if (keyValue.Key.IndexOf("DALI", StringComparison.OrdinalIgnoreCase) >= 0 ||
                     keyValue.Key.IndexOf(ignoreReq, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        // The requirement and its sub-items are sibling list items in one list;
                        // the requirement is distinguished only by bold text.
                        retVal += "<li><strong>" + WebUtility.HtmlEncode(keyValue.Key) + "</strong></li>";
                        foreach (string level2key in keyValue.Value)
                        {
                            retVal += "<li>" + WebUtility.HtmlEncode(level2key) + "</li>";
                        }
                    }
                }

            }
            retVal += "</ul>";
            // An unchanged "<ul></ul>" means nothing passed the filters, so the placeholder is
            // returned instead.
            if (retVal == "<ul></ul>")
            {
                return "<p>N.A</p>";
            }
            return retVal;
        }

        /// <summary>
        /// Lists every FAIL requirement that passes the same name filter, whether or not it also
        /// passed elsewhere. Its failing sub-items are shown in red, followed by its PASS and
        /// OTHERS sub-items without color.
        /// </summary>
        public string GetFailedRequirementsAsHTML(XRAYNameIdPair build, string ignoreReq, Dictionary<String, Dictionary<String, List<String>>> AllReqs)
        {
            Dictionary<String, List<String>> PassReqs, FailReqs, OtherReqs;
            PassReqs = AllReqs["PASS"];
            FailReqs = AllReqs["FAIL"];
            OtherReqs = AllReqs["OTHERS"];

            string retVal = "<ul>";
            foreach (KeyValuePair<string, List<string>> keyValue in FailReqs)
            {
                if (keyValue.Key.IndexOf("DALI", StringComparison.OrdinalIgnoreCase) >= 0 ||
                     keyValue.Key.IndexOf(ignoreReq, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    retVal += "<li><strong>" + WebUtility.HtmlEncode(keyValue.Key) + "</strong></li>";
                    foreach (string level2key in keyValue.Value)
                    {
                        retVal += "<li><font color=\"red\">" + WebUtility.HtmlEncode(level2key) + "</font></li>";
                    }
                    if (PassReqs.ContainsKey(keyValue.Key))
                    {
                        foreach (string level2key2 in PassReqs[keyValue.Key])
                        {
                            retVal += "<li>" + WebUtility.HtmlEncode(level2key2) + "</li>";
                        }
                    }
                    if (OtherReqs.ContainsKey(keyValue.Key))
                    {
                        foreach (string level2key2 in OtherReqs[keyValue.Key])
                        {
                            retVal += "<li>" + WebUtility.HtmlEncode(level2key2) + "</li>";
                        }
                    }
                }


            }
            retVal += "</ul>";
            if (retVal == "<ul></ul>")
            {
                return "<p>N.A</p>";
            }
            return retVal;
        }

        /// <summary>
        /// Lists every OTHERS requirement that passes the name filter, with its own sub-items in
        /// blue followed by its PASS and FAIL sub-items. A requirement found under both FAIL and
        /// OTHERS appears in the failed section and in this one.
        /// </summary>
        public string GetOtherRequirementsAsHTML(XRAYNameIdPair build, string ignoreReq, Dictionary<String, Dictionary<String, List<String>>> AllReqs)
        {
            Dictionary<String, List<String>> PassReqs, FailReqs, OtherReqs;
            PassReqs = AllReqs["PASS"];
            FailReqs = AllReqs["FAIL"];
            OtherReqs = AllReqs["OTHERS"];

            string retVal = "<ul>";

            foreach (KeyValuePair<string, List<string>> keyValue in OtherReqs)
            {
                if (keyValue.Key.IndexOf("DALI", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    keyValue.Key.IndexOf(ignoreReq, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    retVal += "<li><strong>" + WebUtility.HtmlEncode(keyValue.Key) + "</strong></li>";
                    foreach (string level2key in keyValue.Value)
                    {
                        retVal += "<li><font color=\"blue\">" + WebUtility.HtmlEncode(level2key) + "</font></li>";
                    }
                    if (PassReqs.ContainsKey(keyValue.Key))
                    {
                        foreach (string level2key2 in PassReqs[keyValue.Key])
                        {
                            retVal += "<li>" + WebUtility.HtmlEncode(level2key2) + "</li>";
                        }
                    }
                    if (FailReqs.ContainsKey(keyValue.Key))
                    {
                        foreach (string level2key2 in FailReqs[keyValue.Key])
                        {
                            retVal += "<li>" + WebUtility.HtmlEncode(level2key2) + "</li>";
                        }
                    }
                }


            }
            retVal += "</ul>";
            if (retVal == "<ul></ul>")
            {
                return "<p>N.A</p>";
            }
            return retVal;
        }


        


    }
}
