using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

using DraviRix.Generic;

namespace DraviRix.Utilities
{
    /// <summary>
    /// The connection to the TestLink database that TestLinkReader and TestLinkLogger query. The
    /// connect dialog asks for the database server and account and for the tester's TestLink
    /// login; results are recorded under that tester.
    /// </summary>
    public sealed class TestLinkMySQL
    {
        private static readonly TestLinkMySQL instance = new TestLinkMySQL();
        private static readonly Dictionary<string, string> shortStatus = new Dictionary<string, string>
        {
            { "passed", "p" }, { "failed", "f" }, { "blocked", "b" }, { "not run", "n" }
        };

        private int currentUserID = -1;

        /// <summary>Null until a connect succeeds.</summary>
        public MySqlConnection connection;

        public static TestLinkMySQL Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Asks for server, database, account and tester login, connects and looks the tester up.
        /// </summary>
        public void ConnectStartDialog()
        {
            string[] names = { "Server", "Database", "User", "Password", "TestLink login" };
            string[] values = { "localhost", "testlink", "", "", Environment.UserName };
            using (Form form = new Form { Text = "TestLink database", ClientSize = new Size(312, 175), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                TextBox[] boxes = new TextBox[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    form.Controls.Add(new Label { Text = names[i], Location = new Point(9, 15 + 26 * i), AutoSize = true });
                    boxes[i] = new TextBox { Text = values[i], Bounds = new Rectangle(100, 12 + 26 * i, 200, 20), UseSystemPasswordChar = i == 3 };
                    form.Controls.Add(boxes[i]);
                }
                Button ok = new Button { Text = "Connect", DialogResult = DialogResult.OK, Bounds = new Rectangle(225, 142, 75, 23) };
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                values = boxes.Select(b => b.Text).ToArray();
            }

            try
            {
                MySqlConnection newConnection = new MySqlConnection(new MySqlConnectionStringBuilder
                {
                    Server = values[0], Database = values[1], UserID = values[2], Password = values[3]
                }.ConnectionString);
                newConnection.Open();
                connection = newConnection;
                using (MySqlCommand command = new MySqlCommand("SELECT `id` FROM `users` WHERE login=@login", connection))
                {
                    command.Parameters.AddWithValue("@login", values[4]);
                    object id = command.ExecuteScalar();
                    currentUserID = id == null ? -1 : Convert.ToInt32(id);
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Log(Severity.Error, ToString(), "Connecting to TestLink failed: " + e.Message);
            }
        }

        /// <summary>The tester's TestLink user id, -1 while nobody is signed in.</summary>
        public int GetCurrentUserID()
        {
            return currentUserID;
        }

        /// <summary>The first column of the first row as a number; without one the result is left as it was.
        /// Values are bound to @p0, @p1, ... in the query.</summary>
        public bool GetIntFromQuery(string query, ref int result, params object[] parameters)
        {
            string value = null;
            int number;
            if (!GetStringFromQuery(query, ref value, parameters) || !int.TryParse(value, out number))
                return false;
            result = number;
            return true;
        }

        public bool GetIntListFromQuery(string query, ref int[] result, params object[] parameters)
        {
            string[] values = null;
            if (!GetStringListFromQuery(query, ref values, int.MaxValue, parameters))
                return false;
            result = values.Select(int.Parse).ToArray();
            return true;
        }

        /// <summary>The first column of the first row; false without a row.</summary>
        public bool GetStringFromQuery(string query, ref string result, params object[] parameters)
        {
            string[] values = null;
            if (!GetStringListFromQuery(query, ref values, 1, parameters) || values.Length == 0)
                return false;
            result = values[0];
            return true;
        }

        /// <summary>Every column of every row, row after row; NULL gives an empty string.</summary>
        public bool GetStringListFromQuery(string query, ref string[] result)
        {
            return GetStringListFromQuery(query, ref result, int.MaxValue, new object[0]);
        }

        private bool GetStringListFromQuery(string query, ref string[] result, int maxRows, object[] parameters)
        {
            try
            {
                List<string> values = new List<string>();
                using (MySqlCommand command = Command(query, parameters))
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    for (int row = 0; row < maxRows && reader.Read(); row++)
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                            values.Add(reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i)));
                    }
                }
                result = values.ToArray();
                return true;
            }
            catch (Exception e)
            {
                Logger.Instance.Log(Severity.Error, ToString(), "Query failed: " + e.Message);
                return false;
            }
        }

        private MySqlCommand Command(string query, object[] parameters)
        {
            MySqlCommand command = new MySqlCommand(query, connection);
            for (int i = 0; i < parameters.Length; i++)
                command.Parameters.AddWithValue("@p" + i, parameters[i]);
            return command;
        }

        public string StringEscapeSQL(string value)
        {
            return MySqlHelper.EscapeString(value);
        }

        public bool ExecuteSQL(string statement)
        {
            try
            {
                using (MySqlCommand command = new MySqlCommand(statement, connection))
                    command.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Logger.Instance.Log(Severity.Error, ToString(), "Statement failed: " + e.Message);
                return false;
            }
        }

        /// <summary>TestLink's one-letter code of an execution status name; other names stay as given.</summary>
        public string GetShortExecutionStatus(string status)
        {
            string code;
            return shortStatus.TryGetValue(status, out code) ? code : status;
        }

        /// <summary>The parent node of a node, -1 when there is none.</summary>
        public int GetParentID(int id)
        {
            int parent = -1;
            GetIntFromQuery("SELECT `parent_id` FROM `nodes_hierarchy` WHERE id=@p0", ref parent, id);
            return parent;
        }

        /// <summary>The latest execution of each test case version in a plan and build.</summary>
        public int[] GetLatestExecutionIDs(int testPlanID, int buildID)
        {
            int[] ids = new int[0];
            GetIntListFromQuery("SELECT MAX(`id`) FROM `executions` WHERE testplan_id=@p0 AND build_id=@p1 GROUP BY tcversion_id", ref ids, testPlanID, buildID);
            return ids;
        }

        /// <summary>The test case versions of the build's plan that have no execution in the build.</summary>
        public int[] GetNotExecutedTcVersionIDs(int buildID)
        {
            int[] ids = new int[0];
            GetIntListFromQuery("SELECT testplan_tcversions.tcversion_id FROM `testplan_tcversions` JOIN `builds` ON builds.testplan_id = testplan_tcversions.testplan_id " +
                                "WHERE builds.id=@p0 AND testplan_tcversions.tcversion_id NOT IN (SELECT tcversion_id FROM `executions` WHERE build_id=@p0)", ref ids, buildID);
            return ids;
        }

        public string CreateCommaSeparatedFromIntArray(int[] values)
        {
            return string.Join(",", values);
        }
    }
}
