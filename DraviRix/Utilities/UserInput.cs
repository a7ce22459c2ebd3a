using System.Drawing;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    /// <summary>
    /// Modal prompts that ask the operator for a value or a yes/no answer.
    /// </summary>
    public static class UserInput
    {
        /// <summary>
        /// Shows the prompt with the value in a text box. On OK the value takes the edited text;
        /// on Cancel it is left as it was.
        /// </summary>
        public static DialogResult InputBox(string title, string prompt, ref string value)
        {
            using (Form form = new Form())
            {
                Label label = new Label { Text = prompt, AutoSize = true, Location = new Point(9, 9) };
                TextBox textBox = new TextBox { Text = value, Bounds = new Rectangle(12, 36, 372, 20) };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(228, 72, 75, 23) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(309, 72, 75, 23) };

                form.Text = title;
                form.ClientSize = new Size(396, 107);
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                    value = textBox.Text;
                return result;
            }
        }

        public static bool YesNoBox(string title, string question)
        {
            return MessageBox.Show(question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
