/*
 * Shows a fixed-size login dialog whose user and password boxes are public fields, and hands the
 * whole form to XRAYRestApi's shared instance when Connect is clicked or Enter is pressed. The
 * dialog closes only once that instance reports it is connected; otherwise it stays open with the
 * typed values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    /// <summary>
    /// Login to the Jira/Xray server: Connect signs in with the user and password typed here.
    /// </summary>
    public class XRAYLoginForm : Form
    {
        public TextBox userTextBox = new TextBox { Bounds = new Rectangle(80, 12, 220, 20) };
        public TextBox passwordTextBox = new TextBox { Bounds = new Rectangle(80, 38, 220, 20), UseSystemPasswordChar = true };

        public XRAYLoginForm()
        {
            Button connect = new Button { Text = "Connect", Bounds = new Rectangle(225, 68, 75, 23) };
            connect.Click += new EventHandler(this.Connect_Click);

            Text = "XRAY login";
            ClientSize = new Size(312, 103);
            Controls.AddRange(new Control[] {
                new Label { Text = "User", Location = new Point(9, 15), AutoSize = true }, userTextBox,
                new Label { Text = "Password", Location = new Point(9, 41), AutoSize = true }, passwordTextBox, connect });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = connect;
        }

        private void Connect_Click(object sender, EventArgs e)
        {
            XRAYRestApi.Instance.Connect(this);
            // A failed attempt leaves the form open, so the user can correct the entries and try
            // again.
            if (XRAYRestApi.Instance.IsConnected)
                Close();
        }
    }
}
