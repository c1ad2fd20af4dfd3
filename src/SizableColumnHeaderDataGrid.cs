using System.Reflection;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>A DataGrid whose column header height can be set, for headers of several lines.</summary>
    public class SizableColumnHeaderDataGrid : DataGrid
    {
        private int columnHeaderHeight;

        public int ColumnHeaderHeight
        {
            get { return columnHeaderHeight; }
            set
            {
                columnHeaderHeight = value;
                FieldInfo field = HeaderHeightField();
                if (field != null)
                    field.SetValue(this, value);
                PerformLayout();
            }
        }

        // DataGrid keeps the height in a private field and computes it from the font.
        private static FieldInfo HeaderHeightField()
        {
            return typeof(DataGrid).GetField("headerFontHeight", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(DataGrid).GetField("column_header_height", BindingFlags.Instance | BindingFlags.NonPublic);
        }
    }
}
