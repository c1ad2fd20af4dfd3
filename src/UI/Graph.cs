using System.Data;
using System.Windows.Forms;
using GraphicsUtility.UI;

namespace LMView.UI
{
    /// <summary>
    /// The View Graph window: the graph library's chart of the shown readings, alarm set points and
    /// tags, in a resizable window.
    /// </summary>
    public class Graph : Form
    {
        private readonly ZedGraph.ZedGraphControl chart;

        public Graph(DataTable data, DataTable alarms, DataTable tags, string title, GraphConstants.ChartType chartType,
            bool showAnnotations, DataTable annotations, string dateTimeFormat, bool legend, bool showTags, bool unused)
        {
            chart = new GraphicsUtility.CLASS.Graph().getGraph(data, alarms, tags, title, chartType, showTags, showAnnotations,
                annotations, dateTimeFormat, 800, 600, true);
            chart.Dock = DockStyle.Fill;
            Text = "LMView - Graph";
            Size = new System.Drawing.Size(900, 650);
            Controls.Add(chart);
        }

        public ZedGraph.ZedGraphControl Chart { get { return chart; } }
    }
}
