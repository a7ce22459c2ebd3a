using System.Windows.Forms;

namespace ZentevikWidgets
{
    /// <summary>
    /// The program's message box: modal to its owner window, with the caption and buttons given.
    /// </summary>
    public static class ZentevikMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
