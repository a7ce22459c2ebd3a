/*
 * Fetches test plans, test executions and test cases from an XRAY server through XRAYRestApi and
 * wraps them in small display types. Those types return their name from ToString, so they can go
 * straight into list controls. The query methods build Jira REST search URIs from the server
 * address and current project key, then await the REST call. On any exception they show a message
 * box and return an empty array, so callers get the same empty result for no data and for a
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    public class XRAYTestCase
    {
        public XRAYTestCase()
        {

        }

        /// <summary>
        /// The key argument goes to Id and third_level_parent goes to IOSuite. Checked is not set
        /// here and starts false.
        /// </summary>
        public XRAYTestCase(string name, string key, string third_level_parent, string version, string dllname, string ParentSuiteName, string Status, string[] Keywords)
        {
            this.Name = name;
            this.IOSuite = third_level_parent;
            this.Id = key;
            this.Version = version;
            this.DllName = dllname;
            this.ParentSuiteName = ParentSuiteName;
            this.Status = Status;
            this.Keywords = Keywords;
        }

        public string Id { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string IOSuite { get; set; }
        public string Status { get; set; }
        public string DllName { get; set; }
        public string ParentSuiteName { get; set; }
        public string[] Keywords { get; set; }
        public bool Checked { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class XRAYNameIdPair
    {
        public XRAYNameIdPair(string name, string id){
            this.Name = name;
            this.Id = id;
        }

        public string Id { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class XRAYReader
    {
        public static String[] XRAYGetAllTestProjectIDs()
        {
            // XRAYGetTestProjectName maps each of these keys to a display name.
            return new string[] { "TSTDALI", "DALISYS", "ZIGINT", "DALISTD" };
        }

        public static String XRAYGetTestProjectName(string key)
        {
            if (key == "TSTDALI")
                return "Dali Interoperability";
            if (key == "DALISYS")
                return "Dali System Testing";   
            if (key == "ZIGINT")
                return "Zigbee Interoperability";
            
            if (key == "DALISTD")
                return "Dali Standardisation";
            
            // This is returned for any key outside the four known ones.
            return "Unknown";
        }

        public static async Task<XRAYNameIdPair[]> XRAYTestPlansList(Boolean showAllBuilds)
        {
            List<XRAYNameIdPair> testPlansList = new List<XRAYNameIdPair>();

            // The URL-encoded JQL selects issues of one fixed issue type in the current project.
            // It caps the result at 750 and returns only the summary field.
            string uri  = XRAYRestApi.Instance.Server + "rest/api/2/search?jql=project%20%3D%20"+ XRAYRestApi.Instance.ProjectKey + "%20AND%20issuetype=11806&maxResults=750&fields=summary";
            try
            {
                return await XRAYRestApi.Instance.XRAYGetTestPlansList(uri);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception while fetching TestPlans List : " + ex.Message);
                return testPlansList.ToArray();
            }
        }

        public static async Task<XRAYNameIdPair[]> XRAYTestExecutionsList(string testPlanKey, Boolean showAllBuilds)
        {
            List<XRAYNameIdPair> testExecutionsList = new List<XRAYNameIdPair>();

            // The default query adds status="Open". uriAll drops that filter and is used when
            // showAllBuilds is true. Both queries cap the result at 250.
            string uri = XRAYRestApi.Instance.Server + "rest/api/2/search?jql=project=" + XRAYRestApi.Instance.ProjectKey + "%20AND%20%22Test%20Plan%22=" + testPlanKey + "%20AND%20status=%22Open%22&maxResults=250&fields=summary";
            string uriAll = XRAYRestApi.Instance.Server + "rest/api/2/search?jql=project=" + XRAYRestApi.Instance.ProjectKey + "%20AND%20%22Test%20Plan%22=" + testPlanKey + "&maxResults=250&fields=summary";

            if (showAllBuilds == true)
                uri = uriAll;
            try
            {
                return await XRAYRestApi.Instance.XRAYGetTestExecutionsList(uri);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception while fetching TestExecutions List : " + ex.Message);
                return testExecutionsList.ToArray();
            }
        }

          public static async Task<XRAYTestCase[]> XRAYGetTestCaseArrayByTestPlanAndBuildID(string TestPlanKey, string TestExecutionKey)
        {
            List<XRAYTestCase> testCaseList = new List<XRAYTestCase>();
    
            try
            {
                // Test cases are fetched by execution key alone.
                return await XRAYRestApi.Instance.XRAYGetTestCases(TestExecutionKey);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception while fetching Testcases : " + ex.Message);
                return testCaseList.ToArray();
            }
        }
    }
}
