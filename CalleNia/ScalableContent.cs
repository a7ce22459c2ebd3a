using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CalleNia
{
    /// <summary>
    /// ScalableContent.cs : The content template of the scalable-content controls.
    /// </summary>
    internal static class ScalableContent
    {
        /// <summary>
        /// Shows the content in a Viewbox that only shrinks it: content that fits keeps its size,
        /// content wider or taller than the control is scaled down to fit instead of being cut off.
        /// </summary>
        internal static DataTemplate Template()
        {
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            // Keeps the access keys of texts such as "_Open", as the default content does.
            content.SetValue(ContentPresenter.RecognizesAccessKeyProperty, true);

            var viewbox = new FrameworkElementFactory(typeof(Viewbox));
            viewbox.SetValue(Viewbox.StretchDirectionProperty, StretchDirection.DownOnly);
            viewbox.AppendChild(content);

            var template = new DataTemplate { VisualTree = viewbox };
            template.Seal();
            return template;
        }
    }
}
