/*
 * A single shared logger that sends test results to an XRAY server through XRAYRestApi or appends
 * them to a local XML file. Init must succeed before the server methods do anything, and it leaves
 * init set only when a non-guest user is logged in. InitXmlMode turns on the file path separately,
 * and SendResultForLog writes there using the value last stored by TakeTemp. Server calls that
 * return tasks are waited on synchronously.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DraviRix.Generic;
using Newtonsoft.Json;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    public class XRAYLogger
    {

        /// <summary>
        /// It is created once when the class is first used, and the private constructor keeps it
        /// the only instance.
        /// </summary>
        private static readonly XRAYLogger instance = new XRAYLogger();
        private Boolean init = false;
        private String testPlanName = "";
        private String buildName = "";
        private Boolean xmlMode = false;
        private string xmlFileName = "";
        private string TemperatureVal = "";
        private XRAYLogger() {
        }

        public void InitXmlMode(string xmlFileName)
        {
            this.xmlFileName = xmlFileName;
            xmlMode = true;
            // A missing file gets an empty XRAYLogs root so that SendResultForLog has a root to
            // append to. An existing file is left untouched.
            if (!File.Exists(xmlFileName))
            {
                // Create an XML document object
                XmlDocument xmlDoc = new XmlDocument();
                // Create the root(parent) node element
                System.Xml.XmlNode root = xmlDoc.CreateElement("XRAYLogs");
                xmlDoc.AppendChild(root);
                xmlDoc.Save(xmlFileName);
            }
        }

        public static XRAYLogger Instance
        {
            get
            {
                return instance;
            }
        }


        public void Init(String testPlanName, String buildName)
        {
            this.testPlanName = testPlanName;
            this.buildName = buildName;

            // The connect dialog opens when there is no connection, and again when the user name
            // is empty or the shared guest account. Init is set only if a real user name is
            // present after that.
            if (!XRAYRestApi.Instance.IsConnected) {
                XRAYRestApi.Instance.XRAYConnectStartDialog();
            }

            if (XRAYRestApi.Instance.XRAYGetCurrentUserName() == "" || XRAYRestApi.Instance.XRAYGetCurrentUserName() == "guest.account@company.example") {
                XRAYRestApi.Instance.XRAYConnectStartDialog();
            }

            if (XRAYRestApi.Instance.XRAYGetCurrentUserName() != "" && XRAYRestApi.Instance.XRAYGetCurrentUserName() != "guest.account@company.example") {
                init = true;
            } else {
                  System.Windows.Forms.MessageBox.Show("XRAYLogger.Init FAILED, not connected with tester account", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public Boolean GetInit()
        {
            return init;
        }

        public String TakeTemp(string tempval)
        {
            // The stored value becomes the Temperature attribute of later XML entries.
            TemperatureVal = tempval;
            return tempval;
        }

        public void SendResult(String JsonPayLoad)
        {
            if (!init)
                return;
            XRAYRestApi.Instance.XRAYPostResults(JsonPayLoad);
        }

        public XRAYResultUpload SendResult(String JsonPayLoad, String testCaseName)
        {
            // This branch returns a failure result with code 0 instead of contacting the server,
            // and the upload task is otherwise blocked on through Result.
            if (!init)
                return new XRAYResultUpload(0, "XRAYLogger.Init FAILED");

            Task<XRAYResultUpload> result = XRAYRestApi.Instance.XRAYPostResults(JsonPayLoad, testCaseName);
            return result.Result;
        }

        public void SendResultForLog(string testSuiteName, String testCaseName, string testCaseVersion, string status, string notes)
        {
            // The method continues when either Init succeeded or XML mode is on, but only XML mode
            // writes anything. The trace message is logged in both cases.
            if (!init && !xmlMode)
                return;

                Logger.Instance.Log(Severity.Trace, typeof(XRAYLogger).ToString(), "Sending [" + testCaseName + "] to XRAY");

            if (xmlMode)
            {
                // Loads a local xml document in C#
                XmlTextReader xReader = new XmlTextReader(xmlFileName);
                // With no resolver, DTDs or external entities referenced by the file are not
                // fetched.
                xReader.XmlResolver = null;
                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.Load(xReader);
                // Closing the reader before Save lets the same file be overwritten.
                xReader.Close();

                // The // search also matches the root element itself, so the entry goes directly
                // under XRAYLogs.
                System.Xml.XmlNode root = xmlDoc.DocumentElement.SelectSingleNode("//XRAYLogs");

                // Add Inner Nodes
                System.Xml.XmlNode XRAYLogNew = xmlDoc.CreateElement("XRAYLog");

                System.Xml.XmlAttribute testSuiteNameAttribute = xmlDoc.CreateAttribute("testSuiteName");
                testSuiteNameAttribute.InnerText = testSuiteName;
                XRAYLogNew.Attributes.Append(testSuiteNameAttribute);

                System.Xml.XmlAttribute testCaseNameAttribute = xmlDoc.CreateAttribute("testCaseName");
                testCaseNameAttribute.InnerText = testCaseName;
                XRAYLogNew.Attributes.Append(testCaseNameAttribute);

                System.Xml.XmlAttribute testCaseVersionAttribute = xmlDoc.CreateAttribute("testCaseVersion");
                testCaseVersionAttribute.InnerText = testCaseVersion;
                XRAYLogNew.Attributes.Append(testCaseVersionAttribute);

                System.Xml.XmlAttribute temperatureAttribute = xmlDoc.CreateAttribute("Temperature");
                // This is just " °C" if TakeTemp was never called.
                temperatureAttribute.InnerText = TemperatureVal + " °C";
                XRAYLogNew.Attributes.Append(temperatureAttribute);

                System.Xml.XmlAttribute statusAttribute = xmlDoc.CreateAttribute("status");
                statusAttribute.InnerText = status;
                XRAYLogNew.Attributes.Append(statusAttribute);

                System.Xml.XmlAttribute notesAttribute = xmlDoc.CreateAttribute("notes");
                notesAttribute.InnerText = notes;
                XRAYLogNew.Attributes.Append(notesAttribute);

                root.AppendChild(XRAYLogNew);

                xmlDoc.Save(xmlFileName);
                Logger.Instance.Log(Severity.Trace, typeof(XRAYLogger).ToString(), "Test result written to " + xmlFileName);
            }
        }

        public void LinkExecutionDefects(String TestId, String TestPlanId, String TestExecId, String[] Tickets)
        {
            if (!init)
                return;

            // The tickets are sent as a JSON array of strings. The run ID is looked up
            // synchronously, and a null or "-1" ID logs an error and skips the post.
            string json = JsonConvert.SerializeObject(Tickets);
            string runId = XRAYRestApi.Instance.GetTestRunID(TestId, TestExecId).Result;
            if (runId == null || runId == "-1") {
                Logger.Instance.Log(Severity.Error, this.ToString(), "Error linking tickets, TestRun ID not found");
                return;
            }

            XRAYRestApi.Instance.PostExecutionDefects( runId, json);
        }

    }
}
