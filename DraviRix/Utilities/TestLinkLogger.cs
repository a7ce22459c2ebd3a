/*
 * Records test case results either by appending elements to a local XML file or by inserting
 * execution rows into a TestLink MySQL database through TestLinkMySQL. One shared instance holds
 * the mode and context. InitXmlMode switches to file output, and Init stores the plan and build
 * names and checks for a tester account. SendResult does nothing until one of these has run, and
 * once XML mode is set it takes precedence over the database. TakeTemp stores a temperature string
 * that only XML records include.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

using DraviRix.Generic;

namespace DraviRix.Utilities
{
	public sealed class TestLinkLogger
	{
		/// <summary>
		/// The private constructor leaves Instance as the only object, so every caller shares the
		/// same mode and names.
		/// </summary>
		private TestLinkLogger() {}
		
		private bool InitDone
		{
			get
			{
				return init;
			}
		}
		
		/// <summary>
		/// An existing file is kept rather than replaced, so records from earlier runs accumulate
		/// in it.
		/// </summary>
		public void InitXmlMode(string xmlFileName)
		{
			this.xmlFileName = xmlFileName;
			xmlMode = true;
			
			if(File.Exists(xmlFileName) == false)
			{
				XmlDocument doc = new XmlDocument();
				XmlNode rootNode = doc.CreateElement("TestLinkLogs");
				doc.AppendChild(rootNode);
				doc.Save(xmlFileName);
			}
		}

		public static TestLinkLogger Instance
		{
			get
			{
				return instance;
			}
		}
		
		public void Init(string testPlanName, string buildName)
		{
			this.testPlanName = testPlanName;
			this.buildName = buildName;

			// The connect dialog opens when there is no connection, and again if no user id is
			// returned, since -1 means no tester is logged in.
			if(TestLinkMySQL.Instance.connection == null)
			{
				TestLinkMySQL.Instance.ConnectStartDialog();
			}
			
			if(TestLinkMySQL.Instance.GetCurrentUserID() == -1)
			{
				TestLinkMySQL.Instance.ConnectStartDialog();
			}
			// Only a successful id check sets init; a failure shows a message and leaves init as
			// it was.
			if (TestLinkMySQL.Instance.GetCurrentUserID() != -1)
			{
				init = true;
			}
			else 
			{
				MessageBox.Show("TestLinkLogger.Init FAILED, not connected with tester account", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);	
			}
		}
		
		
		
		/// <summary>
		/// The value is kept for every later XML record until replaced; if this is never called,
		/// the attribute reads " °C" because a null string concatenates as empty.
		/// </summary>
		public string TakeTemp(string tempval)
		{
			TemperatureVal = tempval;
			return tempval;
		}
		
		public void SendResult(string testSuiteName , string testCaseName, string testCaseVersion, string status, string notes)
		{
			// Without Init or InitXmlMode the call returns silently and nothing is logged.
			if(init == false && xmlMode == false) return;

			
			DraviRix.Generic.Logger.Instance.Log(DraviRix.Generic.Severity.INFO , typeof(TestLinkLogger).ToString() , "Sending [" + testCaseName + "] to TestLink");
			
			if(xmlMode == true)
			{		
				XmlTextReader xmlIn = new XmlTextReader(xmlFileName);
				// A null resolver stops the reader from fetching external resources referenced by
				// the file.
				xmlIn.XmlResolver = null;
				XmlDocument doc = new XmlDocument();
				doc.Load(xmlIn);
				xmlIn.Close();
				
				// The whole file is reread, extended and rewritten on each call, and this lookup
				// expects the root element created by InitXmlMode.
				XmlNode executionsNode = doc.DocumentElement.SelectSingleNode("//TestLinkLogs");
				XmlNode executionNode = doc.CreateElement("TestLinkLog");
				
				XmlAttribute testSuiteName_Attrib = doc.CreateAttribute("testSuiteName");
				testSuiteName_Attrib.InnerText = testSuiteName;
				executionNode.Attributes.Append(testSuiteName_Attrib);
				
				XmlAttribute testCaseName_Attrib = doc.CreateAttribute("testCaseName");
				testCaseName_Attrib.InnerText = testCaseName;
				executionNode.Attributes.Append(testCaseName_Attrib);
				
				XmlAttribute testCaseVersion_Attrib = doc.CreateAttribute("testCaseVersion");
				testCaseVersion_Attrib.InnerText = testCaseVersion;
				executionNode.Attributes.Append(testCaseVersion_Attrib);

				XmlAttribute Temperature_Attrib = doc.CreateAttribute("Temperature");
				Temperature_Attrib.InnerText = TemperatureVal + " °C";
				executionNode.Attributes.Append(Temperature_Attrib);

				XmlAttribute status_Attrib = doc.CreateAttribute("status");
				status_Attrib.InnerText = status;
				executionNode.Attributes.Append(status_Attrib);
				
				XmlAttribute notes_Attrib = doc.CreateAttribute("notes");
				notes_Attrib.InnerText = notes;
				executionNode.Attributes.Append(notes_Attrib);
				
				executionsNode.AppendChild(executionNode);
				doc.Save(xmlFileName);
				
				DraviRix.Generic.Logger.Instance.Log(DraviRix.Generic.Severity.INFO , typeof(TestLinkLogger).ToString() , "Test result written to " + xmlFileName);
			}
			else 
			{
				// The -1 defaults mark ids as not found; the insert below needs every id to be
				// positive.
				int buildID = -1;
				int testPlanID = -1;
				int testcaseVersionID = -1;
				TestLinkMySQL.Instance.GetIntFromQuery("SELECT `id` from `nodes_hierarchy` WHERE name='" + TestLinkMySQL.Instance.StringEscapeSQL(testPlanName) + "' AND node_type_id=5", ref testPlanID);
				// The build is looked up by name within the plan just found, so a missing plan
				// also leaves the build unresolved.
				TestLinkMySQL.Instance.GetIntFromQuery("SELECT `id` from `builds` WHERE testplan_id=" + testPlanID + " AND name='" + TestLinkMySQL.Instance.StringEscapeSQL(buildName) + "'", ref buildID);
				
				// Walks suite nodes to their child case nodes to their version nodes, keeping the
				// version that matches the given version, plan, suite name and case name.
				TestLinkMySQL.Instance.GetIntFromQuery(
					"SELECT DISTINCT tcversionNodes.id " +
						"FROM `nodes_hierarchy` parentTestSuiteNodes " + 
						"LEFT JOIN `nodes_hierarchy` testCaseNodes ON testCaseNodes.parent_id = parentTestSuiteNodes.id " +
						"LEFT JOIN `nodes_hierarchy` tcversionNodes ON tcversionNodes.parent_id = testCaseNodes.id " +
						"LEFT JOIN `tcversions` ON tcversionNodes.id = tcversions.id " +
						"LEFT JOIN `testplan_tcversions` ON tcversionNodes.id = testplan_tcversions.tcversion_id " + 
						"WHERE tcversions.version='" + TestLinkMySQL.Instance.StringEscapeSQL(testCaseVersion) + "' " + 
						"AND testplan_tcversions.testplan_id='" + testPlanID + "' " +
						"AND parentTestSuiteNodes.name='" + TestLinkMySQL.Instance.StringEscapeSQL(testSuiteName) + "' " + 
						"AND testCaseNodes.name='" + TestLinkMySQL.Instance.StringEscapeSQL(testCaseName) + "'",
					ref testcaseVersionID);
				
				int testerID = TestLinkMySQL.Instance.GetCurrentUserID();

				
				if(buildID > 0 && testPlanID > 0 && testerID > 0 && testcaseVersionID > 0)
				{
					// The timestamp is UTC, formatted with the invariant culture so it does not
					// depend on the machine's locale, and the status text is passed through
					// GetShortExecutionStatus before storage.
					TestLinkMySQL.Instance.ExecuteSQL(
						"INSERT INTO `executions` (build_id, tester_id, execution_ts, status, testplan_id, tcversion_id, tcversion_number, execution_type, notes ) VALUES ("
						+ buildID + "," +
						testerID + " ,'" +
						TestLinkMySQL.Instance.StringEscapeSQL(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)) + "','" +
						TestLinkMySQL.Instance.GetShortExecutionStatus(status) + "'," +
						testPlanID + ", " +
						testcaseVersionID + ", '" +
						TestLinkMySQL.Instance.StringEscapeSQL(testCaseVersion) + "',2,'" +
						TestLinkMySQL.Instance.StringEscapeSQL(notes) + "')");
					
					// This blocks the calling thread for one second after each insert.
					System.Threading.Thread.Sleep(1000);
					DraviRix.Generic.Logger.Instance.Log(DraviRix.Generic.Severity.INFO , typeof(TestLinkLogger).ToString() , "Test result inserted in TestLink DataBase");
				}
				else
				{
					// Only a missing tester produces a dialog; the other missing ids are only
					// logged, with all four values in the warning.
					if(testerID == -1)
					{
						MessageBox.Show("Upload FAILED, not connected with tester account", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);						
					}
					
					DraviRix.Generic.Logger.Instance.Log(DraviRix.Generic.Severity.WARNING , typeof(TestLinkLogger).ToString() , "Insert to TestLink DataBase FAILED, buildID=" + buildID + " testPlanID=" + testPlanID + " testerID=" + testerID + " testcaseVersionID=" + testcaseVersionID);
				}
			}
		}
		
		//singleton
		static readonly TestLinkLogger instance = new TestLinkLogger();
		
		private bool init = false;
		private string testPlanName;
		private string buildName;
		private bool xmlMode = false;
		/// <summary>
		/// Stays empty until InitXmlMode sets it.
		/// </summary>
		private string xmlFileName = "";
		private string TemperatureVal;
	}
}
