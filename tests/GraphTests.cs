/*
 * Opens a one-device file that holds a tag, marks one table reading as OVER, and checks the graph
 * window drawn from that data. The graph must have one labelled curve per channel, a gap at the
 * OVER row, a line at the 30 temperature alarm, and the tag as a one-point curve with a hidden
 * label.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace LMView.Tests
{
    [Collection("UI")]
    public class GraphTests
    {
        [Fact]
        public void ViewGraphDrawsACurvePerChannelWithAlarmLinesTagsAndGaps()
        {
            var device = new LmFiles.Device();
            device.Tags.Add(new System.Collections.Generic.KeyValuePair<DateTime, double>(device.Start.AddSeconds(90), 25.5));
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(device));
            // Row 2 is the third reading and column 2 is its humidity; the test expects both
            // channel curves to have a missing point there.
            Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows[2][2] = "OVER";

            Ui.Call(view, "viewGraphButton_Click", null, EventArgs.Empty);
            var window = Application.OpenForms.OfType<global::LMView.UI.Graph>().Last();
            GraphPane pane = window.Chart.GraphPane;

            var curves = pane.CurveList.Where(c => c.Label.IsVisible).ToList();
            Assert.Equal(2, curves.Count);
            Assert.EndsWith("Temperature (C)", curves[0].Label.Text);
            Assert.EndsWith("Humidity (%RH)", curves[1].Label.Text);
            // Point 1 is the second reading, one 60-second interval after the start, with
            // temperature 21.0 from the Device defaults.
            Assert.Equal(new XDate(device.Start.AddMinutes(1)).XLDate, curves[0].Points[1].X, 6);
            Assert.Equal(21.0, curves[0].Points[1].Y);
            Assert.Equal(PointPair.Missing, curves[0].Points[2].Y); // the OVER row leaves a gap
            Assert.Equal(PointPair.Missing, curves[1].Points[2].Y);
            Assert.Contains(pane.GraphObjList.OfType<LineObj>(), l => l.Location.Y == 30);
            Assert.Contains(pane.CurveList, c => !c.Label.IsVisible && c.Points.Count == 1 && c.Points[0].Y == 25.5);
            window.Close();
            view.Close();
        }
    }
}
