using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The older DataGrid of the min/max and tag grids, with the column header height the LMView
    /// overloads for it set. Nothing in the program creates one now; the grids are DataGridViewX.
    /// </summary>
    public class SizableColumnHeaderDataGrid : DataGrid
    {
        public int ColumnHeaderHeight { get; set; }
    }
}
