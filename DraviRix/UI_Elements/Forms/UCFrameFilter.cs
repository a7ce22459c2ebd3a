using System.Windows.Forms;

namespace DraviRix.UI_Elements.Forms
{
    /// <summary>
    /// Edits a BusMonitorFilter in place: its checks and patterns are shown as a property grid.
    /// </summary>
    public class UCFrameFilter : UserControl
    {
        private PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public UCFrameFilter()
        {
            Controls.Add(grid);
        }

        public BusMonitorFilter Filter
        {
            get { return (BusMonitorFilter)grid.SelectedObject; }
            set { grid.SelectedObject = value; }
        }
    }
}
