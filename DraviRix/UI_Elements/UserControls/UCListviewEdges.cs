/*
 * Lists the edge array most recently passed to Notify and forwards a double-clicked row to the
 * viewport controller. In return, SelectEdge lets the controller highlight a row.
 */
using System;
using System.Windows.Forms;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.UI_Elements.UserControls
{
    public class UCListviewEdges : System.Windows.Forms.ListBox, IDaliBitscopeObserver
    {
        public IViewPortController ViewPortController { get; set; }

        public UCListviewEdges()
        {
            this.DoubleClick += DoubleClickEvent;
        }

        public void Notify(DaliBuster2Edge[] edges)
        {
            // Clearing first makes each notification replace the whole list instead of appending
            // to it.
            this.Items.Clear();
            this.Items.AddRange(edges);
        }

        public void SelectEdge(DaliBuster2Edge SelectedEdge)
        {
            this.SelectedItem = SelectedEdge;
        }

        private void DoubleClickEvent(object sender, EventArgs e)
        {
            DaliBuster2Edge selectedEdge = (DaliBuster2Edge)this.SelectedItem;
            // With no controller assigned, double-clicks are ignored.
            if(this.ViewPortController != null)
            {
                this.ViewPortController.SelectEdge(selectedEdge);
            }
        }

    }
}
