using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    /// <summary>
    /// Writes the cells and header rows of the report tables.
    /// </summary>
    public class ReportFormat
    {
        /// <summary>
        /// Adds one cell: text in the font, background (null for none), border, horizontal and
        /// vertical alignment, leading, padding and column span.
        /// </summary>
        public void createCell(PdfPTable table, string text, bool header, Font font, BaseColor background, int border, int hAlign,
            int vAlign = Element.ALIGN_MIDDLE, float leading = 1f, float padding = 2f, int colspan = 1)
        {
            PdfPCell cell = new PdfPCell(new Phrase(text ?? "", font));
            cell.Border = border;
            cell.HorizontalAlignment = hAlign;
            cell.VerticalAlignment = vAlign;
            cell.SetLeading(0f, leading);
            cell.Padding = padding;
            cell.Colspan = colspan;
            if (background != null)
                cell.BackgroundColor = background;
            else if (header)
                cell.BackgroundColor = BaseColor.LightGray;
            table.AddCell(cell);
        }

        public void createCell(Table table, string text, bool header, Font font, BaseColor background, int border, int hAlign,
            int vAlign = Element.ALIGN_MIDDLE, float leading = 1f, float padding = 2f, int colspan = 1)
        {
            Cell cell = new Cell(new Phrase(text ?? "", font));
            cell.Border = border;
            cell.HorizontalAlignment = hAlign;
            cell.VerticalAlignment = vAlign;
            cell.Leading = font.Size * leading;
            cell.Colspan = colspan;
            cell.Header = header;
            if (background != null)
                cell.BackgroundColor = background;
            else if (header)
                cell.BackgroundColor = BaseColor.LightGray;
            table.AddCell(cell);
        }

        /// <summary>One header row, a cell per caption; it repeats on every page the table spans.</summary>
        public void createTableHeaders(PdfPTable table, string[] headers)
        {
            foreach (string header in headers)
                createCell(table, header, true, ReportConstants.TABLE_HEADER_FONT, null, Rectangle.BOX, Element.ALIGN_CENTER);
            table.HeaderRows = 1;
        }

        /// <summary>One header row: the first captions grey, the rest white.</summary>
        public void createTableHeadersWithTwoCOlor(PdfPTable table, string[] first, string[] second)
        {
            foreach (string header in first)
                createCell(table, header, true, ReportConstants.TABLE_HEADER_FONT, null, Rectangle.BOX, Element.ALIGN_CENTER);
            foreach (string header in second)
                createCell(table, header, true, ReportConstants.TABLE_HEADER_FONT, BaseColor.White, Rectangle.BOX, Element.ALIGN_CENTER);
            table.HeaderRows = 1;
        }
    }
}
