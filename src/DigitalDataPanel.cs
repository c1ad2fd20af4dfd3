namespace LMView
{
    /// <summary>The live values of an LMExternal logger: its one sensor reading and battery.</summary>
    public class DigitalDataPanel : CurrentDataPanel
    {
        public DigitalDataPanel(LittleMasterDevice device) : base(device, null)
        {
        }

        public override void setCurrentValues(double[] values)
        {
            Show(() =>
            {
                temperature.Text = "Value : " + values[0].ToString("0.0");
                battery.Text = "Battery : " + values[2].ToString("0.00") + " V";
            });
        }
    }
}
