/*
 * Builds .lm files for the tests through the program's LittleMasterFile, one block per Device.
 * Each block holds a header written at fixed offsets from the block start, the readings from
 * offset 1024 on, the tags after them and a fixed trailer. Each next block begins at the file's
 * current length. writeMD5 runs once after all blocks are written, so a file changed afterwards is
 * refused when opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LMView;

namespace LMView.Tests
{
    /// <summary>Writes .lm test files with the program's own LittleMasterFile, in the downloaded layout.</summary>
    static class LmFiles
    {
        /// <summary>
        /// The defaults give a 'B' device with four readings 60 seconds apart, a 30 alarm in the
        /// first temperature slot and no tags. Hums must have at least as many entries as Temps for
        /// a 'B' device, and TempAlarms needs four entries.
        /// </summary>
        public class Device
        {
            public string Serial = "SN000001", Product = "411040", Version = "V2.00", Operator = "Operator1", Batch = "Batch0001";
            public char Sensors = 'B';
            public DateTime Start = new DateTime(2026, 12, 1, 10, 0, 0);
            public short Interval = 60;
            public double[] Temps = { 20.5, 21.0, 22.25, 23.0 };
            public double[] Hums = { 40, 45, 50, 55 };
            public double[] TempAlarms = { 30, 0, 0, 0 };
            public List<KeyValuePair<DateTime, double>> Tags = new List<KeyValuePair<DateTime, double>>();
        }

        public static string Write(params Device[] devices)
        {
            string path = Ui.TempFile(".lm");
            LittleMasterFile file = new LittleMasterFile(path, "rw");
            file.seek(16);
            file.writeShort(devices.Length);
            long block = 0;
            foreach (Device d in devices)
            {
                file.seek(block + 18); file.writeShort(1024);
                // Writes 4 for a 'B' device and 2 for any other sensor letter.
                file.writeShort(d.Sensors == 'B' ? 4 : 2);
                file.writeShort(2);
                file.writeChar('\uFFFE');
                file.write(Encoding.ASCII.GetBytes("LMD1.0.1"));
                file.seek(block + 31); file.writeChar(d.Sensors);
                file.seek(block + 34); file.write(Text(d.Operator, 10));
                file.write(Text(d.Batch, 10));
                // Ticks become milliseconds by subtracting the fixed offset and dividing by 10000.
                // The end time adds n - 1 intervals, so four readings 60 seconds apart end 180000
                // ms after the start.
                long start = (d.Start.Ticks - 621356166000000000L) / 10000;
                file.writeLong(start);
                file.writeLong(start);
                file.writeLong(start + (d.Temps.Length - 1) * d.Interval * 1000L);
                file.writeShort(d.Interval);
                file.seek(block + 86); file.writeShort(d.Temps.Length);
                file.seek(block + 90); file.writeShort(93);
                for (int i = 0; i < 4; i++)
                {
                    // The four alarm slots are 40 bytes apart. Each slot has a flag of 1 for a
                    // nonzero alarm and the alarm value 16 bytes after the flag.
                    file.seek(block + 114 + 40 * i); file.writeShort(d.TempAlarms[i] != 0 ? 1 : 0);
                    file.seek(block + 130 + 40 * i); file.writeDouble(d.TempAlarms[i]);
                }
                file.seek(block + 434); file.writeShort(0);
                file.seek(block + 440); file.write(Text(d.Product, 6));
                file.write(Text(d.Serial, 8));
                file.write(Text(d.Version, 6));
                file.write(Text(TimeZoneInfo.Local.DisplayName, 100));
                file.seek(block + 1024);
                // Each reading takes 8 bytes: a marker byte, then day, month and two-digit year in
                // BCD, then temperature and humidity as hundredths. A device without humidity
                // stores 0 in the humidity place.
                for (int i = 0; i < d.Temps.Length; i++)
                {
                    DateTime t = d.Start.AddSeconds(i * d.Interval);
                    file.write(new byte[] { 0x4E }); file.write(Bcd(t.Day, t.Month, t.Year % 100));
                    file.write(Value(d.Temps[i])); file.write(Value(d.Sensors == 'B' ? d.Hums[i] : 0));
                }
                foreach (KeyValuePair<DateTime, double> tag in d.Tags)
                {
                    DateTime t = tag.Key;
                    // Each tag record takes 16 bytes and carries the full date and time in BCD,
                    // with the tag value where a temperature would go.
                    file.write(new byte[] { 0xC1, 0x80 });
                    file.write(Bcd(t.Day, t.Month, t.Year % 100, t.Hour, t.Minute, t.Second));
                    file.write(new byte[] { 0xC1, 0x80, 0xC1, 0x80 });
                    file.write(Value(tag.Value)); file.write(Value(0));
                }
                for (int i = 0; i < 5; i++)
                    file.write(new byte[] { 0x40, 0x1F });
                // The next device's block starts where this one ends, after its trailer.
                block = file.getLength();
            }
            file.writeMD5();
            file.close();
            return path;
        }

        /// <summary>
        /// Copies at most size ASCII characters and leaves the rest as zero bytes, so Operator1 in
        /// 10 bytes ends with one zero byte.
        /// </summary>
        private static byte[] Text(string s, int size)
        {
            byte[] b = new byte[size];
            Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, size), b, 0);
            return b;
        }

        private static byte[] Bcd(params int[] values)
        {
            byte[] b = new byte[values.Length];
            for (int i = 0; i < values.Length; i++)
                b[i] = (byte)((values[i] / 10 << 4) | values[i] % 10);
            return b;
        }

        private static byte[] Value(double v)
        {
            // Rounds to hundredths and stores them as a 16-bit value, so 22.25 is written as 2225
            // and 20.5 as 2050.
            return BitConverter.GetBytes((short)Math.Round(v * 100));
        }
    }
}
