namespace LMView.ChartGraph
{
    /// <summary>
    /// Border values of the report's legend tables.
    /// </summary>
    public static class technikTableBorder
    {
        public const int NoBorder = iTextSharp.text.Rectangle.NO_BORDER;
    }
}
