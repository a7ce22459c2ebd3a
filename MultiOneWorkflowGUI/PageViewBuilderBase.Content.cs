using System.Windows.Controls;
using WorkflowActivities.Storage;

/// <summary>
/// The builders' side of a page: its storage, the view builders, and the page content, which the
/// builders give under one of four names.
/// </summary>
internal abstract partial class PageViewBuilderBase
{
    protected PageViewBuilderBase(WorkflowStorage storage)
    {
        _storage = storage;
        _templateBuilder = new TemplateViewBuilder();
        _specificLabelDataViewBuilder = new SpecificLabelDataViewBuilder();
    }

    /// <summary>
    /// The page content for the wizard page: whichever of the four content members the builder
    /// overrides. Each read builds the content anew.
    /// </summary>
    internal UserControl ActivityImage => Content ?? PageView ?? PageContent ?? CreateContent;

    internal virtual UserControl Content => null;

    internal virtual UserControl PageView => null;

    internal virtual UserControl PageContent => null;

    internal virtual UserControl CreateContent => null;
}
