using System.Drawing;
using System.Windows.Forms;

namespace DraviRix.UI_Elements.Forms
{
    /// <summary>
    /// A TabControl whose tab headers can be hidden; the pages are then chosen by code only.
    /// </summary>
    public class NewTabControl : TabControl
    {
        private bool hideTabs;
        private Size shownItemSize;

        public bool HideTabs
        {
            get { return hideTabs; }
            set
            {
                if (value == hideTabs)
                    return;
                hideTabs = value;
                // Flat headers of one pixel leave no visible tab row.
                if (value)
                    shownItemSize = ItemSize;
                Appearance = value ? TabAppearance.FlatButtons : TabAppearance.Normal;
                SizeMode = value ? TabSizeMode.Fixed : TabSizeMode.Normal;
                ItemSize = value ? new Size(0, 1) : shownItemSize;
            }
        }
    }
}
