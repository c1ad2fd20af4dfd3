using ZedGraph;

namespace LMView
{
    /// <summary>
    /// The chart of a batch's readings for the HTML report, drawn by the graph library.
    /// </summary>
    public class LMGraph
    {
        private readonly LittleMasterDataTable littleMasterDataTable;
        private ZedGraphControl chart;

        public LMGraph(LittleMasterMain littleMasterMain, LittleMasterDataTable littleMasterDataTable)
        {
            this.littleMasterDataTable = littleMasterDataTable;
        }

        public void chartLoad()
        {
            chart = new GraphicsUtility.CLASS.Graph().getGraph(littleMasterDataTable, null, null, "", GraphicsUtility.UI.GraphConstants.ChartType.Line,
                false, false, null, Constants.DATE_AND_TIME_FORMAT);
        }

        public ZedGraphControl getChart()
        {
            return chart;
        }
    }
}
