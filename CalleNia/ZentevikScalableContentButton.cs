using System.Windows;
using System.Windows.Controls;

namespace CalleNia
{
    /// <summary>
    /// ZentevikScalableContentButton.cs : A button whose content shrinks to the room it is given.
    /// </summary>
    public class ZentevikScalableContentButton : Button
    {
        static ZentevikScalableContentButton()
        {
            ContentTemplateProperty.OverrideMetadata(typeof(ZentevikScalableContentButton), new FrameworkPropertyMetadata(ScalableContent.Template()));
        }
    }
}
