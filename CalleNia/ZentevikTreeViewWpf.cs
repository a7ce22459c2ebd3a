using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    /// <summary>
    /// ZentevikTreeViewWpf.cs : The main class for the tree view. Default class for tree view only needed overriding metadata.
    /// </summary>
    public class ZentevikTreeViewWpf : TreeView
    {
        static ZentevikTreeViewWpf()
        {
            // Makes WPF look up a default style keyed by this type rather than the TreeView style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikTreeViewWpf), new FrameworkPropertyMetadata(typeof(ZentevikTreeViewWpf)));
        }
    }
}
