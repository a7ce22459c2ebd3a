using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    /// <summary>
    /// ZentevikTreeViewItemWpf.cs : The default class for the tree view item. Only overriding metadata.
    /// </summary>
    public class ZentevikTreeViewItemWpf : TreeViewItem
    {
        static ZentevikTreeViewItemWpf()
        {
            // Makes WPF look up a default style keyed by this type rather than the TreeViewItem
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikTreeViewItemWpf), new FrameworkPropertyMetadata(typeof(ZentevikTreeViewItemWpf)));
        }
    }
}
