/*
 * Lists the markers pushed in through Notify and forwards a double-clicked marker to the viewport
 * controller. A right-click menu has a single entry that asks the controller to delete the
 * selected marker and redraw, and SelectMarker lets the controller highlight a row.
 */
using System;
using System.Windows.Forms;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.UI_Elements.UserControls
{
    public class UCListviewMarkers : System.Windows.Forms.ListBox, IMarkerObserver
    {
        ContextMenuStrip menu = new ContextMenuStrip();
        public IViewPortController ViewPortController { get; set; }

        public UCListviewMarkers()
        {
            this.DoubleClick += DoubleClickEvent;
            // The handler acts on the current selection, not on the row under the mouse.
            this.menu.Items.Add("Delete marker", null, this.DeleteMarkerEvent);
            this.ContextMenuStrip = this.menu;
        }

        public void Notify(Marker[] markers)
        {
            this.Items.Clear();
            this.Items.AddRange(markers);
        }

        public void SelectMarker(Marker selectedMarker)
        {
            this.SelectedItem = selectedMarker;
        }

        private void DoubleClickEvent(object sender, EventArgs e)
        {
            Marker selectedMarker = (Marker)this.SelectedItem;
            if(this.ViewPortController != null)
            {
                this.ViewPortController.SelectMarker(selectedMarker);
            }
        }

        private void DeleteMarkerEvent(object sender, EventArgs e)
        {
            // With no row selected, or no controller assigned, the menu entry does nothing.
            if(this.SelectedItem == null)
            {
                return;
            }

            if(this.ViewPortController != null)
            {
                this.ViewPortController.DeleteMarker((Marker)this.SelectedItem);
                // Invalidate follows the delete so the viewport repaints after the marker is
                // removed.
                this.ViewPortController.Invalidate();
            }
        }

    }
}
