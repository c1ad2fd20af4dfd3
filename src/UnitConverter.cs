/*
 * Takes a temperature in Celsius and a humidity in %RH, defaulting to 25 and 50. On Convert it
 * lists each unit's description and converted value, one per line, by passing every value of the
 * unit enumeration through the shared conversion in Constants.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>Converts a temperature (C) and humidity (%RH) into every unit the program shows.</summary>
    public class UnitConverter : Form
    {
        private readonly TextBox temperature = new TextBox { Text = "25", Location = new Point(130, 12), Width = 80, Name = "temperature" };
        private readonly TextBox humidity = new TextBox { Text = "50", Location = new Point(130, 40), Width = 80, Name = "humidity" };
        private readonly Label result = new Label { Location = new Point(12, 100), Size = new Size(260, 100), Name = "result" };

        public UnitConverter()
        {
            Text = "Unit Conversion";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(280, 210);
            Button convert = new Button { Text = "Convert", Location = new Point(130, 68), Name = "convert" };
            convert.Click += (s, e) => Convert();
            Controls.AddRange(new Control[] { new Label { Text = "Temperature (C)", Location = new Point(12, 15), AutoSize = true }, temperature,
                new Label { Text = "Humidity (%RH)", Location = new Point(12, 43), AutoSize = true }, humidity, convert, result });
            // Enter runs Convert.
            AcceptButton = convert;
        }

        private void Convert()
        {
            // Both entries must pass before either is parsed; a bad one leaves the previous result
            // in place.
            if (!Constants.IsNumeric(temperature.Text) || !Constants.IsNumeric(humidity.Text))
            {
                MyMessageBox.ShowBox("Values must be numeric.", "Unit Conversion", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            double t = double.Parse(temperature.Text), rh = double.Parse(humidity.Text);
            // The result is cleared first, so each Convert shows only the current values.
            result.Text = "";
            // Every enumeration value gets a line, so a unit added to enumDataUnit appears here
            // with no change to this form.
            foreach (Constants.enumDataUnit unit in Enum.GetValues(typeof(Constants.enumDataUnit)))
                result.Text += Constants.GetEnumDescription(unit) + " : " + Constants.ConvertToUnit(t, rh, unit) + Environment.NewLine;
        }
    }
}
