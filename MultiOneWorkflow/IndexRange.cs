/// <summary>
/// Plain pair of Start and End integers marking an index span.
/// </summary>
internal struct IndexRange
{
    public int Start;

    public int End;
}
