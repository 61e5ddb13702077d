/// <summary>
/// Holds the extents measured while arranging items.
/// </summary>
internal sealed class ArrangeMetrics
{
    public double MaxX;

    public double MaxY;

    public double Width;

    public double Height;

    /// <summary>
    /// Minimums start at positive infinity so the first measured item always replaces them.
    /// </summary>
    public double MinX = double.PositiveInfinity;

    public double MinY = double.PositiveInfinity;
}
