/*
 * Lists the frame array most recently passed to Notify, one row per frame using the frame's own
 * text. A double-clicked frame goes to the viewport controller, and SelectFrame lets the
 * controller highlight a row.
 */
using System;
using System.Windows.Forms;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.UI_Elements.UserControls
{
    public class UCListviewFramescope : System.Windows.Forms.ListBox, IDaliFramescopeObserver
    {
        public IViewPortController ViewPortController { get; set; }
        public UCListviewFramescope()
        {
            this.DoubleClick += DoubleClickEvent;
        }

        public void Notify(DaliFrame[] frames)
        {
            // Clearing first makes each notification replace the list rather than grow it.
            this.Items.Clear();
            this.Items.AddRange(frames);
        }

        public void SelectFrame(DaliFrame SelectedFrame)
        {
            this.SelectedItem = SelectedFrame;
        }

        private void DoubleClickEvent(object sender, EventArgs e)
        {
            DaliFrame selectedFrame = (DaliFrame)this.SelectedItem;
            if(this.ViewPortController != null)
            {
                this.ViewPortController.SelectFrame(selectedFrame);
            }
        }

    }
}
