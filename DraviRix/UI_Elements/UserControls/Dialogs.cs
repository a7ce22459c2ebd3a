using System.Drawing;
using System.Windows.Forms;
using DraviRix.Dali;
using DraviRix.Utilities;

namespace DraviRix.UI_Elements.UserControls
{
    /// <summary>
    /// Dialogs of the commissioning canvas.
    /// </summary>
    public static class Dialogs
    {
        /// <summary>
        /// Lets the user pick an adaptor from the resource strings listed in the XML file (a
        /// serialized string array) and opens it. OK only with an adaptor opened.
        /// </summary>
        public static DialogResult DaliSelectionDialog(string xmlFile, ref IDali dali)
        {
            string[] resources = System.IO.File.Exists(xmlFile) ? XmlStreamer<string[]>.FromXmlFile(xmlFile) : null;
            using (Form form = new Form { Text = "Select a DALI adaptor", ClientSize = new Size(312, 75), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                ComboBox list = new ComboBox { Bounds = new Rectangle(12, 12, 288, 21) };
                list.Items.AddRange(resources ?? new string[0]);
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(144, 43, 75, 23) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(225, 43, 75, 23) };
                form.Controls.AddRange(new Control[] { list, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK)
                    return DialogResult.Cancel;
                dali = DaliFactory.Instance.GetIDali(list.Text);
                return dali != null ? DialogResult.OK : DialogResult.Cancel;
            }
        }
    }
}
