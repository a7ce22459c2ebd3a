/*
 * Wraps a Jira server's Xray REST endpoints in one shared object. It logs in with Basic
 * authentication, lists test plans and executions, loads an execution's test cases page by page,
 * reads run results, defects and linked requirements, and posts result payloads. Requests
 * authenticate with a Basic header built from UserID and Password and set on the shared HttpClient
 * field. Many methods put a new client in that field, so the methods that reuse it depend on an
 * earlier call having created it. Loading test cases fills TestCasesList, StatusList and
 * KeywordsList, which GetAllRequirements and the two list readers use afterwards. Most failures
 * become a MessageBox or log entry plus an empty array, zero, null or fixed text, not an
 * exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;


using System.Text;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;

using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

using DraviRix.Generic;

using Newtonsoft.Json;

namespace DraviRix.Utilities
{
    /// <summary>
    /// Keeps connection settings, the shared HttpClient and the lists filled while loading test
    /// cases. Callers reach the shared object through Instance, but the public constructor also
    /// allows separate objects with their own state.
    /// </summary>
    public sealed class XRAYRestApi
    {
        /// <summary>
        /// Created once when the type is initialized and returned by Instance, so every caller that
        /// uses Instance sees the same credentials, client and loaded lists.
        /// </summary>
        private static readonly XRAYRestApi instance = new XRAYRestApi();

        /// <summary>
        /// Connect and many request methods replace this with a new client and put their own Basic
        /// Authorization header on it. Methods that do not replace it send with whatever client and
        /// header the last such call left behind.
        /// </summary>
        public HttpClient HttpClient;

        /// <summary>
        /// Endpoint paths are appended to this value; most are appended with no leading slash
        /// (Server + "rest/api/2/myself"), so those URLs rely on it ending with '/'.
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// Read only to build the success messages that Connect shows and logs.
        /// </summary>
        public string ProjectKey { get; set; }
        /// <summary>
        /// UserID and Password are joined as "user:password", UTF-8 encoded and Base64 encoded into
        /// the Basic header for authenticated requests; Connect overwrites both with the login
        /// form's contents.
        /// </summary>
        public string UserID { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Connect sets this to true on a success status and to false on an HTTP error status; an
        /// exception inside Connect leaves the earlier value. XRAYConnectStartDialog returns it.
        /// </summary>
        public bool IsConnected { get; set; }

        public Dictionary<string, string> TestCaseKeyNameMap { get; set; }

        /// <summary>
        /// Distinct run statuses seen while loading test cases. Concurrent page tasks add to it
        /// under a lock with no null check, so it must be assigned before XRAYGetTestCases runs.
        /// </summary>
        public HashSet<string> StatusList { get; set; }

        /// <summary>
        /// Distinct keywords from each test issue's keyword field, collected the same way; it too
        /// is locked and added to without a null check, so it must be assigned before test cases
        /// are loaded.
        /// </summary>
        public HashSet<string> KeywordsList { get; set; }
        /// <summary>
        /// Holds the result of the last XRAYGetTestCases call, which also returns its own copy.
        /// GetAllRequirements walks this array, so test cases must be loaded first.
        /// </summary>
        public XRAYTestCase[] TestCasesList { get; set; }

        public static XRAYRestApi Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Sets starting connection values. XRAYConnectStartDialog shows UserID and Password in the
        /// login form, and Connect replaces them with whatever the form holds when it runs.
        /// </summary>
        public XRAYRestApi()
        {
            Server = "https://jira.example/";
            ProjectKey = "";
            UserID = "lab.guest@example.com";
            Password = "<password>";
        }


        /// <summary>
        /// Shows the login form modally and returns IsConnected as it stands after the form closes,
        /// so the result reflects any Connect call made while the dialog was open. The
        /// TaskCompletionSource is completed before it is awaited, so the await returns at once
        /// without yielding.
        /// </summary>
        public async Task<bool> XRAYConnectStartDialog()
        {
            var tcs = new TaskCompletionSource<bool>();

            var form = new XRAYLoginForm();

            form.userTextBox.Text = UserID;
            form.passwordTextBox.Text = Password;
            // ShowDialog does not return until the form closes. Connect contains no await and runs
            // to the end synchronously, so a login started from the form has settled IsConnected
            // before it is read below.
            form.ShowDialog();

            tcs.SetResult(IsConnected);
            return await tcs.Task;
        }

        /// <summary>
        /// Copies credentials from the login form, builds a new HttpClient with a Basic header and
        /// tests the credentials with a GET on rest/api/2/myself. The method is async void but
        /// contains no await. It waits on the request with .Result, so it blocks its caller until
        /// the response arrives, and callers have no task to await.
        /// </summary>
        public async void Connect(XRAYLoginForm xrayLoginForm)
        {

            UserID = xrayLoginForm.userTextBox.Text;
            Password = xrayLoginForm.passwordTextBox.Text;

            HttpClient = new HttpClient();

            // The Basic value is the Base64 of the UTF-8 bytes of "user:password"; for example
            // "a:b" encodes to "YTpi". Most request methods below repeat this step.
            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));

            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            // The myself endpoint answers with the authenticated account, so a success status here
            // is taken to mean the credentials were accepted.
            string apiEndpoint = Server + "rest/api/2/myself";

            try
            {
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, apiEndpoint);
                // ResponseContentRead makes the call complete only after the whole body is
                // buffered. Transport failures from .Result arrive wrapped in an
                // AggregateException, which the catch below reports.
                HttpResponseMessage httpResponseMessage = HttpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseContentRead).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    MessageBox.Show("Connected successfully to XRAY " + ProjectKey + " as user " + UserID);
                    Logger.Instance.Log(Severity.Info, this.ToString(), "Connected successfully to XRAY " + ProjectKey + " as user " + UserID);
                    IsConnected = true;

                }
                else
                {
                    // Any non-success status, for example 401 for rejected credentials, marks the
                    // object as not connected and reports the status code.
                    IsConnected = false;
                    MessageBox.Show("Login failed due to HTTP Error : " + httpResponseMessage.StatusCode);
                    Logger.Instance.Log(Severity.Info, this.ToString(), "Connecting to XRAY as user " + UserID + " FAILED : Failed HTTP Connection" + httpResponseMessage.StatusCode);
                }
            }
            catch (Exception connectException)
            {
                // The failure is shown and logged, but IsConnected is not changed, so an earlier
                // successful connection still reads as connected.
                MessageBox.Show("Exception while Logging in: " + connectException.Message);
                Logger.Instance.Log(Severity.Info, this.ToString(), "Exception while Logging in: " + connectException.Message);
            }
        }

        /// <summary>
        /// Sends a GET to the caller-supplied URL, which must return a JSON object with an "issues"
        /// array, and turns each issue into an XRAYNameIdPair of fields.summary and key. Only the
        /// header of the shared HttpClient is refreshed here, so the client must already exist.
        /// Every failure shows a MessageBox and returns an empty array, the same result as a query
        /// that matches no issues.
        /// </summary>
        public async Task<XRAYNameIdPair[]> XRAYGetTestPlansList(string apiEndpoint)
        {
            var tcs = new TaskCompletionSource<XRAYNameIdPair[]>();
            List<XRAYNameIdPair> testPlansList = new List<XRAYNameIdPair>();

            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            try
            {
                var httpResponseMessage = await HttpClient.GetAsync(apiEndpoint);


                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // Responses that XRAYApiResponse.IsJsonContentType rejects are reported as
                    // unexpected instead of being parsed, even when the status is a success.
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        string responseString = await httpResponseMessage.Content.ReadAsStringAsync();
                        JObject jObject = JObject.Parse(responseString);
                        JToken issues = jObject["issues"];

                        // A missing "issues" property and an empty array both lead to the "no test
                        // plans" message. If "issues" is present but is not an array, the cast
                        // throws and the catch block handles it.
                        if ((issues != null) && (((JArray)issues).Count > 0))
                        {
                            foreach (JToken jToken in issues)
                            {
                                JObject obj = (JObject)jToken;

                                string testKey = XRAYApiResponse.GetString(obj["key"]);

                                // An issue without "fields" makes this indexer chain throw a
                                // NullReferenceException. That discards the whole list through the
                                // catch block rather than skipping the one issue.
                                string testName = XRAYApiResponse.GetString(obj["fields"]["summary"]);
                                testPlansList.Add(new XRAYNameIdPair(testName, testKey));
                            }

                            XRAYNameIdPair[] result = testPlansList.ToArray();

                            // The TaskCompletionSource is already completed, so awaiting it just
                            // hands back the array without yielding.
                            tcs.SetResult(result);
                            return await tcs.Task;

                        }
                        else
                        {
                            MessageBox.Show("No Testplans Linked to the selected Project ");
                            return new XRAYNameIdPair[0];
                        }
                    }
                    else
                    {
                        MessageBox.Show("Got unexpected response while getting Test Plans List: " + apiEndpoint, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Test Plans List: " + apiEndpoint);
                        return new XRAYNameIdPair[0];

                    }
                }
                else
                {
                    MessageBox.Show("Error Connecting to XRAY, failed to get Test Plans List for: " + apiEndpoint + "\nHTTP Failure : " + httpResponseMessage.StatusCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error Connecting to XRAY, failed to get Keys List result for: " + apiEndpoint + "\nHTTP Failure : " + httpResponseMessage.StatusCode);
                    return new XRAYNameIdPair[0];
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show("Error Connecting to XRAY, failed exception to get Test Plans List for: " + apiEndpoint, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.Log(Severity.Error, this.ToString(), "Error Exception Connecting to XRAY, failed to get Keys List result for: " + apiEndpoint + exception.Message);
                return new XRAYNameIdPair[0];
            }

        }

        /// <summary>
        /// Same request, parsing and empty-array failure handling as XRAYGetTestPlansList, here for
        /// test executions. The only differences are that the GET is waited on with .Result and the
        /// empty case names a test plan.
        /// </summary>
        public async Task<XRAYNameIdPair[]> XRAYGetTestExecutionsList(string apiEndpoint)
        {
            var tcs = new TaskCompletionSource<XRAYNameIdPair[]>();
            List<XRAYNameIdPair> testExecutionsList = new List<XRAYNameIdPair>();

            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            try
            {
                // .Result blocks the calling thread until the response headers arrive; only the
                // body read below is awaited.
                var httpResponseMessage = HttpClient.GetAsync(apiEndpoint).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        string responseString = await httpResponseMessage.Content.ReadAsStringAsync();

                        JObject jObject = JObject.Parse(responseString);
                        JToken issues = jObject["issues"];

                        if ((issues != null) && (((JArray)issues).Count > 0))
                        {
                            foreach (JToken jToken in issues)
                            {
                                JObject obj = (JObject)jToken;

                                string testKey = XRAYApiResponse.GetString(obj["key"]);
                                string testName = XRAYApiResponse.GetString(obj["fields"]["summary"]);
                                testExecutionsList.Add(new XRAYNameIdPair(testName, testKey));
                            }

                            XRAYNameIdPair[] result = testExecutionsList.ToArray();

                            tcs.SetResult(result);
                            return await tcs.Task;
                        }
                        else
                        {
                            // An empty or missing "issues" array still yields an empty array after
                            // this message, so callers cannot tell it apart from an error.
                            MessageBox.Show("No Test Executions Linked to the selected Testplan");
                            return new XRAYNameIdPair[0];
                        }
                    }
                    else
                    {
                        MessageBox.Show("Got unexpected response while getting Test Executions List: " + apiEndpoint, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Test Executions List: " + apiEndpoint);

                        return new XRAYNameIdPair[0];

                    }
                }
                else
                {
                    MessageBox.Show("Error Connecting to XRAY, failed to get Test Executions List for: " + apiEndpoint + "\nHTTP Failure : " + httpResponseMessage.StatusCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error Connecting to XRAY, failed to get Test Executions List for: " + apiEndpoint + "\nHTTP Failure : " + httpResponseMessage.StatusCode);
                    return new XRAYNameIdPair[0];
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error Exception Connecting to XRAY, failed to get Test Executions List result for API Endpoint:\n" + apiEndpoint + "\nException: " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.Log(Severity.Error, this.ToString(), "Error Exception Connecting to XRAY, failed to get Test Executions List result for API Endpoint:\n" + apiEndpoint + "\nException: " + exception.Message);
                return new XRAYNameIdPair[0];
            }

        }

        /// <summary>
        /// Asks XRAYGetTestCasesCount how many tests the execution has, starts one
        /// GetTestCasesForPage call per page of 150, waits for all of them and joins the pages in
        /// page order. Task.WhenAll returns results in the order the tasks were listed. The joined
        /// array is stored in TestCasesList, and a second copy is returned.
        /// </summary>
        public async Task<XRAYTestCase[]> XRAYGetTestCases(string testExecutionKey)
        {
            // This call must finish before any page task starts. Besides returning the count, it
            // places a new authenticated HttpClient in the shared field, and the page tasks send
            // their requests on that client.
            int totalNoOfTestCases = await XRAYGetTestCasesCount(testExecutionKey);
            int maxResultsPerPage = 150;
            // The page count is rounded up: 301 tests give 301 / 150 = 2.007, so 3 pages, the last
            // holding one test. A count of 0, which XRAYGetTestCasesCount also returns on any
            // failure, gives 0 pages, no tasks and an empty TestCasesList.
            int noOfPages = (int)Math.Ceiling((double)totalNoOfTestCases / maxResultsPerPage);
            List<Task<List<XRAYTestCase>>> tasks = new List<Task<List<XRAYTestCase>>>();

            // Create tasks for each page and add them to the list
            for (int page = 1; page <= noOfPages; page++)
            {
                // Each call starts running as soon as it is created, so the pages are requested
                // concurrently; nothing here limits how many pages are in flight at once.
                tasks.Add(GetTestCasesForPage(testExecutionKey, page));
            }

            List<XRAYTestCase> testCaseList = new List<XRAYTestCase>();

            try
            {
                // Task.WhenAll on an empty list completes at once with an empty array. If any page
                // task throws, this await rethrows before the loop reads any page, so the catch
                // below runs and testCaseList stays empty.
                foreach (var page in await Task.WhenAll(tasks))
                {
                    if (page != null && page.Count > 0)
                    {
                        testCaseList.AddRange(page);
                    }
                    else
                    {
                        // An empty page gets this dialog in addition to any message
                        // GetTestCasesForPage already showed for it, and the loop goes on with the
                        // remaining pages.
                        MessageBox.Show("Error in fetching test cases from GetTestCases Task", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception occured while loading the testcases from GetTestCases function : " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // TestCasesList is overwritten even when loading failed, so after an error it is empty
            // instead of holding the previous execution's tests.
            TestCasesList = testCaseList.ToArray();
            return testCaseList.ToArray();
        }

        /// <summary>
        /// Fetches one page of an execution's tests from the testexec endpoint, which returns a
        /// JSON array of entries with "key" and "status". For each entry it records the status,
        /// then fetches that issue's summary, folder field and keyword field and builds an
        /// XRAYTestCase. The issue requests within a page run one after another; only separate
        /// pages overlap. An error response gives an empty list, while a failure on one issue shows
        /// a dialog and skips just that test.
        /// </summary>
        private async Task<List<XRAYTestCase>> GetTestCasesForPage(string testExecutionKey, int page)
        {
            // limit=150 has to match maxResultsPerPage in XRAYGetTestCases, or the pages requested
            // would not line up with the page count computed there; page numbers start at 1.
            string apiEndpointForGettingTestCases = $"{Server}rest/raven/1.0/api/testexec/{testExecutionKey}/test?limit=150&page={page}";

            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));

            // This header goes on the shared client that XRAYGetTestCasesCount created, and every
            // page running at the same time writes the same value to it.
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            var pageResponse = await HttpClient.GetAsync(apiEndpointForGettingTestCases);

            if (pageResponse.IsSuccessStatusCode)
            {
                if (XRAYApiResponse.IsJsonContentType(pageResponse))
                {
                    string responseString = await pageResponse.Content.ReadAsStringAsync();
                    // JArray.Parse throws if the body is not a JSON array. That happens outside
                    // any try in this method, so the exception surfaces through Task.WhenAll in
                    // XRAYGetTestCases.
                    JArray jArray = JArray.Parse(responseString);

                    List<XRAYTestCase> testCaseList = new List<XRAYTestCase>();

                    if ((jArray != null) && jArray.Count > 0)
                    {

                        foreach (JToken jToken in jArray)
                        {
                            string key = XRAYApiResponse.GetString(jToken["key"]);
                            string status = XRAYApiResponse.GetString(jToken["status"]);
                            // The status is recorded before the issue details are fetched, so it
                            // reaches StatusList even if building this test case fails later.
                            // Other pages add to the same set concurrently, hence the lock.
                            lock (StatusList)
                            if (!StatusList.Contains(status))
                            {
                                StatusList.Add(status);
                            }

                            // Get both testcase name and sub folder name in one shot using fields, customfield_13423 is the test folder custom field
                            string apiEndpoint = Server + "rest/api/2/issue/" + key + "?fields=summary,customfield_13423,customfield_16902";

                            // The response status is not checked. An error body makes the parsing
                            // or field lookups below throw, and the catch turns that into one
                            // skipped test. A network exception from GetAsync itself is outside
                            // that try and ends the whole page task.
                            var issueResponse = await HttpClient.GetAsync(apiEndpoint);

                            string issueJson = await issueResponse.Content.ReadAsStringAsync();

                            try
                            {
                                // Parsing and name splitting run on a thread-pool thread and are
                                // awaited immediately, so tests in a page are still built one at a
                                // time; the lambda reads key and status from the current loop
                                // iteration.
                                var fetchDetails = Task.Run(() =>
                                {
                                    JObject jObjectResult = JObject.Parse(issueJson);

                                    // The folder path is split on '/' and empty segments are
                                    // dropped, so "/Root/Suite/Group/Leaf" yields four parts. A
                                    // missing field makes ToString on null throw and the test is
                                    // skipped, while a JSON null becomes "" and gives no parts.
                                    string[] subFolderTree = jObjectResult["fields"]["customfield_13423"].ToString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                                    // The keyword field is optional: if it is absent or not an
                                    // array, the as cast yields null and the test gets an empty
                                    // keyword array.
                                    JArray keywordsArray = jObjectResult["fields"]["customfield_16902"] as JArray;
                                    List<string> keywords = new List<string>();

                                    if (keywordsArray != null)
                                    {
                                        foreach (JToken keywordToken in keywordsArray)
                                        {
                                            string keyword = (string)keywordToken;
                                            keywords.Add(keyword);
                                            // KeywordsList collects every keyword seen across all
                                            // test cases. This runs inside Task.Run while other
                                            // pages may be adding to the same set at the same
                                            // time, so each add takes the set's lock.
                                            lock (KeywordsList)
                                            {
                                                KeywordsList.Add(keyword);
                                            }
                                        }
                                    }

                                    var keywordsList = keywords.ToArray();

                                    // fetching actual testname
                                    string entireTestCaseName = XRAYApiResponse.GetString(jObjectResult["fields"]["summary"]);

                                    // Text before a colon in the test case name is dropped
                                    int pos = entireTestCaseName.IndexOf(":");
                                    // When there is no colon, IndexOf returns -1 and Substring(0)
                                    // keeps the whole name. Only the text up to the first colon is
                                    // removed, so "A:B:C" becomes "B:C".
                                    entireTestCaseName = entireTestCaseName.Substring(pos + 1);
                                    // The last '-' splits the name in two. For example,
                                    // "X:Dali_Ab_Run-Smoke" becomes "Dali_Ab_Run-Smoke". The text
                                    // after the dash, "Smoke", becomes testCaseVersion and the text
                                    // before it, "Dali_Ab_Run", becomes the test case name.
                                    int lastIndex = entireTestCaseName.LastIndexOf("-");
                                    string textAfterLastDash = "";
                                    if (lastIndex != -1)
                                    {
                                        // A name that ends in '-' leaves testCaseVersion empty
                                        // instead of calling Substring with an index past the end.
                                        if (lastIndex < (entireTestCaseName.Length - 1))
                                        {
                                            textAfterLastDash = entireTestCaseName.Substring(lastIndex + 1);

                                        }
                                    }
                                    // Surrounding whitespace is trimmed from the version only:
                                    // "Run- Smoke " gives version "Smoke" and name "Run".
                                    string testCaseVersion = textAfterLastDash.TrimStart().TrimEnd();

                                    string nameBeforeLastDash = "";
                                    // With no '-' at all, the name is replaced by an empty string
                                    // instead of being kept whole. For example, "X:Smoke" gives an
                                    // empty name and an empty version, and the empty name maps to
                                    // no DLL.
                                    if (lastIndex != -1)
                                    {
                                        nameBeforeLastDash = entireTestCaseName.Substring(0, lastIndex);
                                    }
                                    entireTestCaseName = nameBeforeLastDash;


                                    // fetching details from subfoldertree
                                    string testSubFolderName = subFolderTree.Length - 1 >= 0 ? subFolderTree[subFolderTree.Length - 1] : "";
                                    // Counting from the end of the path, the last part is the sub
                                    // folder and the third from last is the suite folder, so
                                    // "/Root/Suite/Group/Leaf" gives "Leaf" and "Suite". A path
                                    // with fewer than three parts leaves the suite folder empty,
                                    // and an empty path leaves both empty.
                                    string ioSuiteFolderName = subFolderTree.Length - 3 >= 0 ? subFolderTree[subFolderTree.Length - 3] : "";
                                    string testDLLName;
                                    string testCaseName;

                                    // The DLL is derived from the shortened name, so the prefix
                                    // rules see it with the text before the colon and the version
                                    // suffix already removed; the result can be null.
                                    testDLLName = XRAYGetTestCaseDllNameByTestName(entireTestCaseName);
                                    testCaseName = entireTestCaseName;

                                    return new XRAYTestCase(testCaseName, key, ioSuiteFolderName, testCaseVersion, testDLLName, testSubFolderName, status, keywordsList);
                                });


                                await fetchDetails;
                                // fetchDetails has already completed here, so Result returns
                                // without blocking; a failure inside the lambda was already
                                // rethrown by the await and lands in the catch below.
                                testCaseList.Add(fetchDetails.Result);
                            }
                            catch (Exception exception)
                            {
                                // Only this test is lost; the loop carries on with the next entry
                                // of the page, and the returned list simply lacks it.
                                MessageBox.Show("Exception occurred while loading testcase: " + key + "\nException: " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        return testCaseList;
                    }
                    else
                    {
                        // An empty array on page 1 means the execution has no tests and is
                        // reported. On later pages it is returned silently, though
                        // XRAYGetTestCases still shows its own error for any empty page.
                        if (page == 1)
                        {

                            MessageBox.Show("No Test Cases Linked to the given: " + apiEndpointForGettingTestCases);
                            Logger.Instance.Log(Severity.Info, this.ToString(), "Got unexpected response while getting Test Cases List: " + apiEndpointForGettingTestCases);
                        }
                        return (new List<XRAYTestCase>());
                    }
                }
                else
                {
                    MessageBox.Show("Got unexpected response while getting Test Cases List: " + apiEndpointForGettingTestCases, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Instance.Log(Severity.Info, this.ToString(), "Got unexpected response while getting Test Cases List: " + apiEndpointForGettingTestCases);
                    return (new List<XRAYTestCase>());
                }
            }
            else
            {
                // Every non-exception failure in this method ends in an empty list, which
                // XRAYGetTestCases treats like an empty page.
                MessageBox.Show("Error fetching test cases from XRAY, HTTP Failure: " + pageResponse.StatusCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.Log(Severity.Info, this.ToString(), "Error fetching test cases from XRAY, HTTP Failure: " + pageResponse.StatusCode);
                return new List<XRAYTestCase>();
            }
        }


        /// <summary>
        /// Reads the execution issue's customfield_13432 and returns the integer in its "count"
        /// property; XRAYGetTestCases uses it to decide how many pages to request. It first
        /// installs a new HttpClient with the current credentials, which the page requests then
        /// reuse. Every failure shows a dialog and returns 0. That includes a missing field object,
        /// which throws in the indexer chain, and a count that int.Parse rejects.
        /// </summary>
        public async Task<int> XRAYGetTestCasesCount(string testExecutionKey)
        {
            var tcs = new TaskCompletionSource<int>();

            string apiEndpoint = Server + "rest/api/2/issue/" + testExecutionKey + "?fields=customfield_13432";

            HttpClient = new HttpClient();
            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            try
            {
                // The request and the body read both block with .Result, and the final await is on
                // a completed task, so the whole method runs synchronously and hands back an
                // already completed task.
                var httpResponseMessage = HttpClient.GetAsync(apiEndpoint).Result;
                string responseString = httpResponseMessage.Content.ReadAsStringAsync().Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);
                        int testCasesCount = int.Parse(XRAYApiResponse.GetString(jObjectResult["fields"]["customfield_13432"]["count"]));
                        tcs.SetResult(testCasesCount);

                        return await tcs.Task;
                    }
                    else
                    {
                        MessageBox.Show("Got unexpected response while getting Test Cases Count", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.Instance.Log(Severity.Info, this.ToString(), "Got unexpected response while getting Test Cases Count");
                        return 0;
                    }
                }
                else
                {
                    MessageBox.Show("Error fetching test case count from XRAY,HTTP Failure : " + httpResponseMessage.StatusCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Instance.Log(Severity.Info, this.ToString(), "Error fetching test case count from XRAY, HTTP Failure : " + httpResponseMessage.StatusCode);
                    return 0;
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show("Error Exception fetching test case count from XRAY:  " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.Log(Severity.Info, this.ToString(), "Error Exception fetching test case count from XRAY:  " + exception.Message);
                return 0;

            }
        }

        /// <summary>
        /// Returns the stored login name without contacting the server, so it reflects the last
        /// Connect call or the constructor's value.
        /// </summary>
        public string XRAYGetCurrentUserName()
        {
            return this.UserID;
        }

        /// <summary>
        /// Asks rest/api/2/myself for the authenticated user's displayName on the shared client and
        /// its current header, so Connect or another method must have created that client. Each
        /// failure shows a dialog and returns the fixed text "User Display Name Not Fetched". Only
        /// the non-JSON case is also logged.
        /// </summary>
        public string XRAYGetCurrentUserDisplayName()
        {
            string apiEndpoint = Server + "rest/api/2/myself";
            try

            {
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, apiEndpoint);
                HttpResponseMessage httpResponseMessage = HttpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseContentRead).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    string responseString = httpResponseMessage.Content.ReadAsStringAsync().Result;

                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);

                        return XRAYApiResponse.GetString(jObjectResult["displayName"]);
                    }
                    else
                    {
                        MessageBox.Show("Got unexpected response while getting Display Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Display Name");
                        return "User Display Name Not Fetched";

                    }
                }
                else
                {
                    MessageBox.Show("Error fetching User name from XRAY.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "User Display Name Not Fetched";

                }



            }
            catch (Exception exception)

            {
                MessageBox.Show("Error Exception fetching User name from  XRAY :" + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "User Display Name Not Fetched";
            }
        }

        /// <summary>
        /// Each check is an ordinal prefix test, since IndexOf(...) == 0 means the name starts with
        /// that text. The order matters. "ZentevikEd2..." also starts with "Zentevik", so it must
        /// be tested before the "Zentevik" rule, or it would map to Dali_TestZentevik.dll.
        /// </summary>
        public static string XRAYGetTestCaseDllNameByTestName(string TestCaseName)
        {

            // Ordinal prefix tests are case-sensitive and culture-independent. For example, a
            // lower-case "zentevik..." name matches none of the rules, and since it does not start
            // with "Dali_" the regex fails and null is returned.
            if (TestCaseName.IndexOf("ZentevikEd2", StringComparison.Ordinal) == 0 || TestCaseName.IndexOf("DaliEd2_Extended", StringComparison.Ordinal) == 0)
            {
                return "DaliEd2_TestZentevik.dll";
            }
            else if ((TestCaseName.IndexOf("Dali_Extended", StringComparison.Ordinal) == 0) || (TestCaseName.IndexOf("Zentevik", StringComparison.Ordinal) == 0))
            {
                // Because this rule comes before the regex, "Dali_Extended_Case" returns
                // Dali_TestZentevik.dll instead of the Dali_Extended.dll the regex would produce.
                return "Dali_TestZentevik.dll";
            }
            else if (TestCaseName.IndexOf("DaliEd2_102", StringComparison.Ordinal) == 0)
            {
                // This prefix and the next map to DLLs of the same name. Neither starts with
                // "Dali_", so the regex below could not match them.
                return "DaliEd2_102.dll";
            }
            else if (TestCaseName.IndexOf("DaliEd2_101", StringComparison.Ordinal) == 0)
            {
                return "DaliEd2_101.dll";
            }
            else
            {

                // The capture is "Dali_" plus everything up to the next underscore, and that
                // underscore must exist. "Dali_Ab_Run" gives "Dali_Ab.dll", but "Dali_Ab" and an
                // empty name return null.
                Regex TestCaseNameRegEx = new Regex(@"^(Dali_[^_]*)_.*");
                System.Text.RegularExpressions.Match match = TestCaseNameRegEx.Match(TestCaseName);
                if (match.Success)
                {
                    return match.Groups[1].Value + ".dll";
                }
                else
                {
                    return null;
                }
            }

        }
        /// <summary>
        /// Finds the Xray test run for one test inside one test execution and returns its "id" as
        /// text. It uses a new authenticated HttpClient and blocks on the request. An HTTP error, a
        /// body that is not a JSON object and a missing "id" each end in a log entry and null, with
        /// no dialog. The content type is not checked here.
        /// </summary>
        public async Task<string> GetTestRunID(string TestId, string TestExecId)
        {

            var tcs = new TaskCompletionSource<string>();
            // Both keys are inserted into the query string exactly as given, without URL encoding.
            string apiEndpoint = Server + "/rest/raven/1.0/api/testrun?testExecIssueKey=" + TestExecId + "&testIssueKey=" + TestId;

            HttpClient = new HttpClient();
            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);
            try
            {
                var httpResponseMessage = HttpClient.GetAsync(apiEndpoint).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    string responseString = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    JObject jObjectResult = JObject.Parse(responseString);

                    string result = jObjectResult["id"].ToString();

                    tcs.SetResult(result);
                    return await tcs.Task;
                }

                else
                {
                    Logger.Instance.Log(Severity.Info, this.ToString(), "Error connecting to XRAY and fetch testun ID, \nHTTP Failure : " + httpResponseMessage.StatusCode);
                    return null;
                }


            }
            catch (Exception exception)
            {
                Logger.Instance.Log(Severity.Info, this.ToString(), "Error excption fetching testun ID." + exception);
                return null;
            }



        }

        /// <summary>
        /// Posts JsonPayLoad unchanged as application/json to the defect endpoint of the given test
        /// run, using a new authenticated HttpClient. As an async void method, it returns to its
        /// caller at the first await. Its outcome shows only as a dialog on a failure status or
        /// exception; success shows nothing.
        /// </summary>
        public async void PostExecutionDefects(string TestrunID, string JsonPayLoad)
        {
            string apiEndpoint = Server + "rest/raven/1.0/api/testrun/" + TestrunID + "/defect";
            try
            {
                HttpClient = new HttpClient();
                string loginData = UserID + ":" + Password;
                string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
                HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

                // The request message only carries the content: PostAsync sends that content to
                // apiEndpoint as its own new POST.
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, apiEndpoint);
                httpRequestMessage.Content = new StringContent(JsonPayLoad, Encoding.UTF8, "application/json");

                var httpResponseMessage = await HttpClient.PostAsync(apiEndpoint, httpRequestMessage.Content);
                if (!(httpResponseMessage.IsSuccessStatusCode))
                {
                    MessageBox.Show($"Error linking tickets, HTTP Failure : {httpResponseMessage.StatusCode}");
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show("Error exception Connecting to XRAY. " + exception.Message);

            }
        }

        /// <summary>
        /// Sends an Xray execution import payload as given and reports the outcome only through
        /// dialogs, including one on success. Like PostExecutionDefects, it gives callers nothing
        /// to await and returns at its first await.
        /// </summary>
        public async void XRAYPostResults(string JsonPayLoad)
        {
            string apiEndpoint = Server + "rest/raven/2.0/api/import/execution";
            try
            {
                HttpClient = new HttpClient();
                string loginData = UserID + ":" + Password;
                string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
                HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, apiEndpoint);
                httpRequestMessage.Content = new StringContent(JsonPayLoad, Encoding.UTF8, "application/json");

                var httpResponseMessage = await HttpClient.PostAsync(apiEndpoint, httpRequestMessage.Content);

                if (!(httpResponseMessage.IsSuccessStatusCode))
                {
                    MessageBox.Show($"Error: {httpResponseMessage.StatusCode}");
                    return;
                }
                else
                {
                    MessageBox.Show("Success Uploading Results to XRAY. ");
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error Connecting to XRAY. " + exception);
            }


        }

        /// <summary>
        /// Blocking variant of the import for one named test. It waits on the POST with .Result and
        /// returns an XRAYResultUpload whose first value is 1 on a success status and 0 on an error
        /// status or exception. A message naming TestCaseName goes with it. It shows no dialogs,
        /// leaving reporting to the caller.
        /// </summary>
        public async Task<XRAYResultUpload> XRAYPostResults(string JsonPayLoad, string TestCaseName)
        {
            var tcs = new TaskCompletionSource<XRAYResultUpload>();

            string apiEndpoint = Server + "rest/raven/2.0/api/import/execution";
            try
            {
                HttpClient = new HttpClient();
                string loginData = UserID + ":" + Password;
                string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
                HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, apiEndpoint);
                httpRequestMessage.Content = new StringContent(JsonPayLoad, Encoding.UTF8, "application/json");

                var httpResponseMessage = HttpClient.PostAsync(apiEndpoint, httpRequestMessage.Content).Result;

                if (!(httpResponseMessage.IsSuccessStatusCode))
                {
                    tcs.SetResult(new XRAYResultUpload(0, "Failed Uploading : " + TestCaseName + " to XRAY, Error Code : " + httpResponseMessage.StatusCode));
                    return await tcs.Task;
                }
                else
                {
                    tcs.SetResult(new XRAYResultUpload(1, "Success Uploading : " + TestCaseName + " to XRAY"));
                    return await tcs.Task;
                }
            }
            catch (Exception exception)
            {
                tcs.SetResult(new XRAYResultUpload(0, "Exception while Uploading : " + TestCaseName + " to XRAY, Exception : " + exception.Message));
                return await tcs.Task;
            }
        }

        /// <summary>
        /// Copies StatusList into a new array so callers get a snapshot of the statuses
        /// GetTestCasesForPage gathered; the order follows HashSet enumeration, which is not
        /// defined.
        /// </summary>
        public string[] GetLatestExecutionsRelatedStatus()
        {
            List<string> statuses = new List<string>();
            foreach (string status in StatusList)
            {
                statuses.Add(status);
            }
            return statuses.ToArray();
        }

        /// <summary>
        /// Copies the keywords GetTestCasesForPage gathered into a new array, in the set's
        /// undefined enumeration order.
        /// </summary>
        public string[] GetRelatedKeywords()
        {
            List<string> keywords = new List<string>();
            foreach (string keyword in KeywordsList)
            {
                keywords.Add(keyword);
            }
            return keywords.ToArray();
        }



        /// <summary>
        /// Reads an execution issue's summary and its customfield_13432 object. It returns a
        /// summary holding the build name, the total from "count" and per-status counts from the
        /// "statuses" array, matched by exact upper-case name. Status names other than the six
        /// checked are ignored, and a status absent from the array keeps a count of 0. Every
        /// failure logs and returns a default XRAYBuildSummary, with no dialog.
        /// </summary>
        public async Task<XRAYBuildSummary> GetBuildHistorySummary(string testExecutionKey)
        {
            var tcs = new TaskCompletionSource<XRAYBuildSummary>();
            string apiEndpoint = Server + "rest/api/2/issue/" + testExecutionKey + "?fields=customfield_13432,summary";


            int nrPassed = 0;
            int nrFailed = 0;
            int nrBlocked = 0;
            int nrSkipped = 0;
            int nrPassedWithWarnings = 0;
            int nrNotRun = 0;
            string buildName;
            int nrTestCases = 0;
            HttpClient = new HttpClient();

            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            try
            {
                var httpResponseMessage = HttpClient.GetAsync(apiEndpoint).Result;
                string responseString = await httpResponseMessage.Content.ReadAsStringAsync();

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);
                        nrTestCases = int.Parse(jObjectResult["fields"]["customfield_13432"]["count"].ToString());
                        buildName = XRAYApiResponse.GetString(jObjectResult["fields"]["summary"]);
                        JArray statusesArray = jObjectResult["fields"]["customfield_13432"]["statuses"] as JArray;
                        // If "statuses" is absent or not an array, statusesArray is null and this
                        // loop throws, which the catch turns into the default summary. Example:
                        // count 9 with [{name:PASS,statusCount:5},{name:FAIL,statusCount:2}] gives
                        // 5 passed, 2 failed, 0 for the other statuses and 9 test cases.
                        foreach (JToken token in statusesArray)
                        {
                            if (token["name"].ToString() == "PASS")
                            {
                                // If a name appears twice, the later count overwrites the earlier
                                // one instead of adding to it.
                                nrPassed = int.Parse(token["statusCount"].ToString());
                            }
                            else if (token["name"].ToString() == "FAIL")
                            {
                                nrFailed = int.Parse(token["statusCount"].ToString());
                            }
                            else if (token["name"].ToString() == "PASS_WITH_WARNINGS")
                            {
                                nrPassedWithWarnings = int.Parse(token["statusCount"].ToString());
                            }
                            else if (token["name"].ToString() == "SKIPPED")
                            {
                                nrSkipped = int.Parse(token["statusCount"].ToString());
                            }
                            else if (token["name"].ToString() == "BLOCKED")
                            {
                                nrBlocked = int.Parse(token["statusCount"].ToString());
                            }
                            else if (token["name"].ToString() == "TODO")
                            {
                                nrNotRun = int.Parse(token["statusCount"].ToString());
                            }
                        }
                        XRAYBuildSummary buildSummary = new XRAYBuildSummary(buildName, nrPassed, nrFailed, nrBlocked, nrSkipped, nrPassedWithWarnings, nrNotRun, nrTestCases);
                        tcs.SetResult(buildSummary);
                        return await tcs.Task;
                    }
                    else
                    {

                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Test History Build Summary ");
                        return new XRAYBuildSummary();

                    }

                }
                else
                {

                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error Connecting to XRAY, fetching test history build summary from XRAY. HTTP Failure :" + httpResponseMessage.StatusCode);
                    return new XRAYBuildSummary();
                }
            }
            catch (Exception exception)
            {

                Logger.Instance.Log(Severity.Error, this.ToString(), "Error Exception fetching test history build summary from XRAY:  " + exception.Message);
                return new XRAYBuildSummary();
            }

        }

        /// <summary>
        /// Builds the report data for one test in one execution from two requests: the test run
        /// (comment, defects, steps) and the test issue (description, issue links). Both must
        /// succeed and be JSON, or it logs and returns null. Name and status come from tc as loaded
        /// earlier, not from either response, and the pre- and post-condition values are passed as
        /// empty strings.
        /// </summary>
        public async Task<XRAYExecutionDetails> GetExecutionDetails(XRAYTestCase tc, XRAYNameIdPair build)
        {
            var tcs = new TaskCompletionSource<XRAYExecutionDetails>();

            string apiEndpointForGettingDetails = Server + "/rest/raven/1.0/api/testrun?testExecIssueKey=" + build.Id + "&testIssueKey=" + tc.Id;
            string apiEndpointForGettingSummaryAndReqs = Server + "/rest/api/2/issue/" + tc.Id + "?fields=issuelinks,description";
            string testName;
            string testStatus;

            string additionalComments;


            string preCondition = "";
            string issueDescription;
            string postCondition = "";
            List<string> tickets = new List<string>();
            List<string> reqsList = new List<string>();
            HashSet<string> reqs = new HashSet<string>();

            HttpClient = new HttpClient();

            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            try
            {
                // The two requests run one after another, each blocking on .Result, and both
                // bodies are read before either status is checked.
                var httpResponseMessage = HttpClient.GetAsync(apiEndpointForGettingDetails).Result;
                string responseString = await httpResponseMessage.Content.ReadAsStringAsync();
                var httpResponseMessage2 = HttpClient.GetAsync(apiEndpointForGettingSummaryAndReqs).Result;
                string responseString2 = await httpResponseMessage2.Content.ReadAsStringAsync();


                if (httpResponseMessage.IsSuccessStatusCode && httpResponseMessage2.IsSuccessStatusCode)
                {
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage) && XRAYApiResponse.IsJsonContentType(httpResponseMessage2))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);
                        JObject jObjectResult2 = JObject.Parse(responseString2);

                        // fetching testname and testcase status
                        testName = tc.Name;
                        testStatus = tc.Status;

                        // fetching additional comment
                        additionalComments = XRAYApiResponse.GetString(jObjectResult["comment"]);

                        // fetching tickets test run defects.
                        JArray defectsArray = jObjectResult["defects"] as JArray;

                        if (defectsArray != null)
                        {
                            foreach (JToken defect in defectsArray)
                            {
                                // Each defect becomes an HTML anchor followed by its summary: key
                                // K with summary S gives a link to Server + "/browse/K" with text
                                // K, then " : S".
                                string ticket = "<a href =\"" + Server + "/browse/" + XRAYApiResponse.GetString(defect["key"]) + "\">" + XRAYApiResponse.GetString(defect["key"]) + "</a>" + " : " + XRAYApiResponse.GetString(defect["summary"]);
                                tickets.Add(ticket);
                            }
                        }

                        // fetching test execution steps of the test run.
                        string testExecutionStepsResults = "";
                        JArray stepsArray = jObjectResult["steps"] as JArray;

                        if (stepsArray != null)
                        {
                            foreach (JToken stepObj in stepsArray)
                            {
                                // Rendered step texts are joined with no separator. A step entry
                                // without "step" makes the indexer throw, and the whole method
                                // then returns null.
                                testExecutionStepsResults += XRAYApiResponse.GetString(stepObj["step"]["rendered"]);
                            }
                        }

                        // fetching test case description
                        issueDescription = XRAYApiResponse.GetString(jObjectResult2["fields"]["description"]);


                        // fetching requirements
                        JArray reqsArray = jObjectResult2["fields"]["issuelinks"] as JArray;

                        // Only links whose type name is exactly "Tests" count. The requirement is
                        // identified by the linked issue's summary, and the set drops repeats. A
                        // "Tests" link that lacks outwardIssue makes the lookup throw and the
                        // method return null.
                        if (reqsArray != null)
                        {
                            foreach (JToken reqToken in reqsArray)
                            {
                                if (reqToken["type"]["name"].ToString() == "Tests" &&
                                    (!reqs.Contains(XRAYApiResponse.GetString(reqToken["outwardIssue"]["fields"]["summary"]))))
                                {
                                    reqs.Add(XRAYApiResponse.GetString(reqToken["outwardIssue"]["fields"]["summary"]));
                                }
                            }
                        }

                        // The set is copied into a list only to produce the array passed to
                        // XRAYExecutionDetails.
                        foreach (string req in reqs)
                        {
                            reqsList.Add(req);
                        }

                        XRAYExecutionDetails executionDetails = new XRAYExecutionDetails(testName, testStatus, additionalComments, preCondition, testExecutionStepsResults, postCondition, issueDescription, reqsList.ToArray(), tickets.ToArray());

                        tcs.SetResult(executionDetails);
                        return await tcs.Task;
                    }
                    else
                    {
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Execution details.");
                        return null;

                    }

                }
                else
                {
                    // If either request fails, both status codes are logged; a working run lookup
                    // with a failing issue lookup logs, for example, "OK NotFound".
                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error fetching execution details from XRAY,HTTP Failure: " + httpResponseMessage.StatusCode + " " + httpResponseMessage2.StatusCode);
                    return null;
                }
            }
            catch (Exception E)
            {
                Logger.Instance.Log(Severity.Error, this.ToString(), "Error Exception fetching execution details from XRAY: " + E.Message);
                return null;
            }
        }


        /// <summary>
        /// Fetches one requirement issue's summary and customfield_17100 and returns an
        /// XRAYRequirement built from the shortened summary, the shortened type text and two flags.
        /// It sends on the shared HttpClient without setting a header, so it depends on the client
        /// GetRequirement has just created.
        /// </summary>
        public async Task<XRAYRequirement> GetRequirementDetails(string reqId)
        {
            var tcs = new TaskCompletionSource<XRAYRequirement>();
            string apiEndpointForGettingReq = Server + "rest/api/2/issue/" + reqId + "?fields=summary,customfield_17100";
            // This GET and its .Result run before the try block, so a failure here reaches the
            // caller as an exception rather than a logged null.
            var httpResponseMessage = HttpClient.GetAsync(apiEndpointForGettingReq).Result;
            try
            {


                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    string responseString = await httpResponseMessage.Content.ReadAsStringAsync();


                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);

                        string reqSummary = XRAYApiResponse.GetString(jObjectResult["fields"]["summary"]);
                        string reqTypes = XRAYApiResponse.GetString(jObjectResult["fields"]["customfield_17100"]);

                        bool isSSL = false;
                        bool isDali = false;

                        // Only the text before the first colon is kept: "R1: Start up" becomes
                        // "R1".
                        int colonPos = reqSummary.IndexOf(':');
                        if (colonPos != -1)
                        {
                            reqSummary = reqSummary.Substring(0, colonPos).Trim();
                        }

                        // Only the text after the second colon is kept: "A:B: DALI core" becomes
                        // "DALI core". With one colon or none, nextColonPos is -1 and the text
                        // stays whole; with none, IndexOf(':', 0) also returns -1.
                        int firstColonPos = reqTypes.IndexOf(':');
                        int nextColonPos = reqTypes.IndexOf(':', firstColonPos + 1);
                        if (nextColonPos != -1)
                        {
                            reqTypes = reqTypes.Substring(nextColonPos + 1).Trim();
                        }

                        // DALI is tested first and SSL only in the else branch, so text containing
                        // both sets only isDali; both tests ignore case.
                        if (reqTypes.IndexOf("DALI", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            isDali = true;
                        }
                        else if (reqTypes.IndexOf("SSL", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            isSSL = true;

                        }

                        tcs.SetResult(new XRAYRequirement(reqSummary, reqTypes, isSSL, isDali));
                        return await tcs.Task;
                    }
                    else
                    {
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Requirement details.");
                        return null;

                    }
                }
                else
                {
                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error fetching requirements from XRAY. HTTP Failure : " + httpResponseMessage.StatusCode);
                    return null;


                }


            }
            catch (Exception exception)
            {
                Logger.Instance.Log(Severity.Info, this.ToString(), "Error exception fetching requirements from XRAY. :" + exception.Message);
                return null;
            }
        }





        /// <summary>
        /// Lists the requirements a test covers as FolderName-&gt;Name strings built from
        /// XRAYRequirement. It reads the test issue's links and calls GetRequirementDetails for
        /// each "Tests" link's outward issue. It first installs a new authenticated HttpClient,
        /// which those detail calls rely on. Links whose details come back null are dropped. Any
        /// other failure, including an exception from a detail call, logs and returns an empty
        /// array.
        /// </summary>
        public async Task<string[]> GetRequirement(XRAYTestCase tc, XRAYNameIdPair build)
        {
            var tcs = new TaskCompletionSource<string[]>();

            string apiEndpointForGettingReqs = Server + "rest/api/2/issue/" + tc.Id + "?fields=issuelinks";

            List<string> reqStrings = new List<string>();


            HashSet<string> uniqueRequirements = new HashSet<string>();


            HttpClient = new HttpClient();

            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);


            try

            {
                var httpResponseMessage = HttpClient.GetAsync(apiEndpointForGettingReqs).Result;
                string responseString = httpResponseMessage.Content.ReadAsStringAsync().Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);

                        // fetching requirements
                        JArray issueLinks = jObjectResult["fields"]["issuelinks"] as JArray;

                        if (issueLinks != null)
                        {
                            foreach (JToken link in issueLinks)
                            {
                                if (link["type"]["name"].ToString() == "Tests")
                                {
                                    string requirementKey = link["outwardIssue"]["key"].ToString();
                                    // Each detail lookup blocks with .Result and runs in sequence,
                                    // so a test with n such links costs n extra requests. A
                                    // faulted lookup throws here, and the catch below discards the
                                    // requirements already found.
                                    XRAYRequirement requirement = GetRequirementDetails(requirementKey).Result;
                                    // Requirements are deduplicated by the combined text, so two
                                    // keys with the same folder and name count once.
                                    if (requirement != null && !uniqueRequirements.Contains(requirement.FolderName + "->" + requirement.Name))
                                    {
                                        uniqueRequirements.Add(requirement.FolderName + "->" + requirement.Name);
                                    }
                                }
                            }
                        }



                        foreach (string str in uniqueRequirements)
                        {
                            reqStrings.Add(str);

                        }

                        tcs.SetResult(reqStrings.ToArray());
                        return await tcs.Task;
                    }
                    else
                    {
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got unexpected response while getting Requirements associated with Testcase." + tc?.ToString());
                        return new string[0];

                    }

                }
                else
                {
                    Logger.Instance.Log(Severity.Info, this.ToString(), "Error fetching Requirements associated with " + tc?.ToString() + "from XRAY. \n Failed HTTP Connection : " + httpResponseMessage.StatusCode);
                    return new string[0];
                }

            }

            catch (Exception exception)

            {
                Logger.Instance.Log(Severity.Info, this.ToString(), "Error Exception fetching Requirements associated with " + tc?.ToString() + " from XRAY: " + exception.Message);
                return new string[0];
            }
        }


        /// <summary>
        /// Groups the requirements of every test in TestCasesList by test outcome. It returns a map
        /// keyed "PASS", "FAIL" and "OTHERS", where each bucket maps a requirement string from
        /// GetRequirement to the tests covering it, written as "Name [Status]". Tests are handled
        /// one at a time and every call blocks, so run time grows with the number of tests and
        /// their links. TestCasesList must have been filled by XRAYGetTestCases beforehand.
        /// </summary>
        public async Task<Dictionary<string, Dictionary<string, List<string>>>> GetAllRequirements(XRAYNameIdPair build)
        {
            var tcs = new TaskCompletionSource<Dictionary<string, Dictionary<string, List<string>>>>();
            Dictionary<string, Dictionary<string, List<string>>> reqsTestsMap = new Dictionary<string, Dictionary<string, List<string>>>();
            Dictionary<string, List<string>> passReqs = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> failReqs = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> otherReqs = new Dictionary<string, List<string>>();
            foreach (XRAYTestCase tc in this.TestCasesList)
            {
                string bucket;
                if ((tc.Status == "PASS") || (tc.Status == "PASS_WITH_WARNINGS"))
                {
                    bucket = "PASS";
                }
                else if (tc.Status == "FAIL")
                {
                    bucket = "FAIL";
                }
                else
                {
                    bucket = "OTHERS";
                }


                // A test whose requirement lookup fails yields an empty array and so appears in no
                // bucket.
                string[] reqStrings = GetRequirement(tc, build).Result;

                if (bucket == "PASS")
                {
                    foreach (string s in reqStrings)
                    {
                        if (!(passReqs.ContainsKey(s)))
                        {
                            // Example: tests T1 [PASS] and T2 [PASS_WITH_WARNINGS] both covering
                            // "F->R" give passReqs["F->R"] = ["T1 [PASS]", "T2
                            // [PASS_WITH_WARNINGS]"], in TestCasesList order.
                            passReqs.Add(s, new List<string>());
                            passReqs[s].Add(tc.Name + " [" + tc.Status + "]");
                        }
                        else
                        {
                            passReqs[s].Add(tc.Name + " [" + tc.Status + "]");
                        }
                    }
                }
                else if (bucket == "FAIL")
                {
                    foreach (string s in reqStrings)
                    {
                        if (!(failReqs.ContainsKey(s)))
                        {
                            failReqs.Add(s, new List<string>());
                            failReqs[s].Add(tc.Name + " [" + tc.Status + "]");
                        }
                        else
                        {
                            failReqs[s].Add(tc.Name + " [" + tc.Status + "]");
                        }
                    }
                }
                else if (bucket == "OTHERS")
                {
                    foreach (string s in reqStrings)
                    {
                        if (!(otherReqs.ContainsKey(s)))
                        {
                            otherReqs.Add(s, new List<string>());
                            otherReqs[s].Add(tc.Name + " [" + tc.Status + "]");
                        }
                        else
                        {
                            otherReqs[s].Add(tc.Name + " [" + tc.Status + "]");
                        }
                    }
                }
            }

            // All three keys are always added, even when a bucket holds no requirements, so
            // callers can index them directly.
            reqsTestsMap.Add("PASS", passReqs);
            reqsTestsMap.Add("FAIL", failReqs);
            reqsTestsMap.Add("OTHERS", otherReqs);

            tcs.SetResult(reqsTestsMap);

            return await tcs.Task;
        }
        /// <summary>
        /// Returns the keys of the defects attached to one test's run in one execution, using a new
        /// authenticated HttpClient. A run without a "defects" array gives an empty array. So does
        /// any HTTP, content-type or parse failure, which is only logged.
        /// </summary>
        public async Task<string[]> XRAYGetDefectsList(XRAYTestCase tc, XRAYNameIdPair build)
        {
            var tcs = new TaskCompletionSource<string[]>();

            List<string> defectsList = new List<string>();

            string apiEndpoint = Server + "/rest/raven/1.0/api/testrun?testExecIssueKey=" + build.Id + "&testIssueKey=" + tc.Id;

            HttpClient = new HttpClient();
            string loginData = UserID + ":" + Password;
            string loginDataBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(loginData));
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", loginDataBase64String);

            try
            {
                var httpResponseMessage = HttpClient.GetAsync(apiEndpoint).Result;
                string responseString = await httpResponseMessage.Content.ReadAsStringAsync();

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);

                        JArray defects = jObjectResult["defects"] as JArray;

                        if (defects != null)
                        {
                            foreach (JToken defect in defects)
                            {
                                defectsList.Add(XRAYApiResponse.GetString(defect["key"]));
                            }
                        }

                        tcs.SetResult(defectsList.ToArray());
                        return await tcs.Task;
                    }
                    else
                    {
                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got Unexpected response while fetching defects list.");
                        return new string[0];

                    }
                }
                else
                {
                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error fetching defects list from XRAY. \nHTTP Failure : " + httpResponseMessage.StatusCode);
                    return new string[0];

                }

            }
            catch (Exception exception)
            {
                Logger.Instance.Log(Severity.Error, this.ToString(), "Error Exception fetching defects list from XRAY: " + exception.Message);
                return new string[0];
            }
        }


        /// <summary>
        /// Fetches an issue's description and returns XRAYWikiToHtmlConverter.ConvertToHtmlTable's
        /// rendering of it, using the shared HttpClient as it stands without setting a header.
        /// Every failure branch only logs and falls through to the final return.
        /// </summary>
        public async Task<string> XRAYGetTestEnvironmentDetailsAsHTML(string buildID)
        {
            string apiEndpoint = Server + "rest/api/2/issue/" + buildID;
            try
            {
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, apiEndpoint);
                HttpResponseMessage httpResponseMessage = HttpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseContentRead).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    string responseString = httpResponseMessage.Content.ReadAsStringAsync().Result;

                    if (XRAYApiResponse.IsJsonContentType(httpResponseMessage))
                    {
                        JObject jObjectResult = JObject.Parse(responseString);
                        string description = XRAYApiResponse.GetString(jObjectResult["fields"]["description"]);
                        return XRAYWikiToHtmlConverter.ConvertToHtmlTable(description);
                    }

                    else
                    {

                        Logger.Instance.Log(Severity.Error, this.ToString(), "Got Unexpected response while fetching build info.");

                    }
                }
                else
                {
                    Logger.Instance.Log(Severity.Error, this.ToString(), "Error fetching Build Info from XRAY. \nHTTP Failure : " + httpResponseMessage.StatusCode);
                }
            }

            catch (Exception exception)

            {
                Logger.Instance.Log(Severity.Error, this.ToString(), "Error exception fetching Build Info from XRAY : " + exception.Message);
            }

            // Reached whenever no converted table was returned above, so callers get this fixed
            // paragraph in place of a table.
            return "<p>NOT FOUND</p>";
        }
    }
}
