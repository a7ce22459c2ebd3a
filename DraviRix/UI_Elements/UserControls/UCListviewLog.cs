/*
 * Lists the log entries most recently passed to Notify and forwards a double-clicked entry to the
 * viewport controller. The controller can in turn highlight an entry through SelectLog.
 */
using System;
using System.Windows.Forms;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.UI_Elements.UserControls
{
    public class UCListviewLog : System.Windows.Forms.ListBox, IDaliLogObserver
    {
        public IViewPortController ViewPortController { get; set; }

        public UCListviewLog()
        {
            this.DoubleClick += DoubleClickEvent;
        }

        public void Notify(DaliBuster2Log[] logs)
        {
            this.Items.Clear();
            this.Items.AddRange(logs);
        }

        public void SelectLog(DaliBuster2Log selectedLog)
        {
            // The row is found by equality with the items passed to Notify.
            this.SelectedItem = selectedLog;
        }

        private void DoubleClickEvent(object sender, EventArgs e)
        {
            DaliBuster2Log selectedLog = (DaliBuster2Log)this.SelectedItem;
            if(this.ViewPortController != null)
            {
                this.ViewPortController.SelectLog(selectedLog);
            }
        }

    }
}
