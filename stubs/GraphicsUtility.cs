// Stand-in for the GraphicsUtility graph library (outside code that can't be had here).
// It builds a ZedGraph control from LMView's data tables: one curve per value column of the data
// table against the time in column 0, alarm set points as horizontal lines, tag rows as markers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using ZedGraph;

namespace GraphicsUtility.UI
{
    public class GraphConstants
    {
        public enum ChartType { Line, Markers, Scatter, line = Line, LINE = Line }
    }
}

namespace GraphicsUtility.CLASS
{
    using GraphicsUtility.UI;

    public class SeriesInfo
    {
        private readonly string name;
        private readonly Color color;
        private readonly bool onY2Axis;

        public SeriesInfo(string name, Color color, bool onY2Axis)
        {
            this.name = name;
            this.color = color;
            this.onY2Axis = onY2Axis;
        }

        public string Name() { return name; }
        public Color Color() { return color; }
        public bool IsOnY2Axis() { return onY2Axis; }
    }

    public class Graph
    {
        private static readonly Color[] Colors = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta };
        private readonly List<SeriesInfo> seriesInfo = new List<SeriesInfo>();

        public List<SeriesInfo> getSeriesInfo() { return seriesInfo; }

        public ZedGraphControl getGraph(DataTable data, DataTable alarms, DataTable markers, string title,
            GraphConstants.ChartType chartType, bool showMarkers, bool showAnnotations, DataTable annotations, string dateTimeFormat)
        {
            return getGraph(data, alarms, markers, title, chartType, showMarkers, showAnnotations, annotations, dateTimeFormat, 800, 600, false);
        }

        public ZedGraphControl getGraph(DataTable data, DataTable alarms, DataTable markers, string title,
            GraphConstants.ChartType chartType, bool showMarkers, bool showAnnotations, DataTable annotations, string dateTimeFormat,
            int width, int height, bool legend)
        {
            ZedGraphControl control = new ZedGraphControl { Width = width, Height = height };
            GraphPane pane = control.GraphPane;
            pane.Title.Text = title;
            pane.XAxis.Type = AxisType.Date;
            pane.XAxis.Title.Text = data.Columns.Count > 0 ? data.Columns[0].ColumnName : "";
            pane.YAxis.Title.Text = "Value";
            pane.Legend.IsVisible = legend;
            seriesInfo.Clear();

            for (int col = 1; col < data.Columns.Count; col++)
            {
                Color color = Colors[(col - 1) % Colors.Length];
                string name = data.Columns[col].Caption;
                PointPairList points = new PointPairList();
                foreach (DataRow row in data.Rows)
                {
                    DateTime time;
                    if (!TryTime(row[0], dateTimeFormat, out time))
                        continue;
                    points.Add(new XDate(time), Number(row[col]));
                }
                LineItem curve = pane.AddCurve(name, points, color, chartType == GraphConstants.ChartType.Line ? SymbolType.None : SymbolType.Circle);
                curve.Symbol.Size = 3;
                curve.Symbol.Fill = new Fill(color);
                curve.Line.IsVisible = chartType != GraphConstants.ChartType.Scatter;
                seriesInfo.Add(new SeriesInfo(name, color, false));

                string column = data.Columns[col].ColumnName;
                if (alarms != null && alarms.Columns.Contains(column))
                    foreach (DataRow alarm in alarms.Rows)
                    {
                        double setPoint = Number(alarm[column]);
                        if (setPoint == PointPair.Missing)
                            continue;
                        LineObj line = new LineObj(color, 0, setPoint, 1, setPoint);
                        line.Location.CoordinateFrame = CoordType.XChartFractionYScale;
                        line.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
                        pane.GraphObjList.Add(line);
                    }

                if (showMarkers && markers != null && markers.Columns.Contains(column))
                {
                    PointPairList tagPoints = new PointPairList();
                    foreach (DataRow tag in markers.Rows)
                    {
                        DateTime time;
                        if (TryTime(tag[0], dateTimeFormat, out time))
                            tagPoints.Add(new XDate(time), Number(tag[column]));
                    }
                    LineItem tagCurve = pane.AddCurve("", tagPoints, color, SymbolType.Triangle);
                    tagCurve.Line.IsVisible = false;
                    tagCurve.Symbol.Size = 9;
                    tagCurve.Label.IsVisible = false;
                }
            }
            control.AxisChange();
            return control;
        }

        private static bool TryTime(object value, string format, out DateTime time)
        {
            return DateTime.TryParseExact(Convert.ToString(value), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
        }

        /// <summary>A cell that is not a number (UNDER, OVER, empty) leaves a gap.</summary>
        private static double Number(object value)
        {
            double number;
            return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number) && !double.IsNaN(number)
                ? number : PointPair.Missing;
        }
    }
}
