using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    /// <summary>
    /// ZentevikScalableContentLabel.cs : A label whose content shrinks to the room it is given.
    /// </summary>
    public class ZentevikScalableContentLabel : Label
    {
        static ZentevikScalableContentLabel()
        {
            ContentTemplateProperty.OverrideMetadata(typeof(ZentevikScalableContentLabel), new FrameworkPropertyMetadata(ScalableContent.Template()));
        }
    }
}
