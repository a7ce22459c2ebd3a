/*
 * Adapts a WPF window or a raw native handle to the Windows Forms IWin32Window interface, so
 * WinForms APIs expecting an owner can accept it.
 */
#region using

using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

#endregion

namespace MultiOneWorkflowGUI.Views
{
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        public WindowWrapper(System.IntPtr handle)
        {
            this.Handle = handle;
        }

        /// <summary>
        /// Takes the handle through WindowInteropHelper; before the window has a native handle this
        /// yields zero.
        /// </summary>
        public WindowWrapper(Window window)
            : this(new WindowInteropHelper(window).Handle)
        {
        }

        /// <summary>
        /// Set once in the constructor and never refreshed from the window.
        /// </summary>
        public System.IntPtr Handle
        {
            get;
        }
    }
}
