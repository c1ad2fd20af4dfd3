// Stand-in for the LittleMaster logger itself (a device that can't be attached here). It answers the
// Modbus RTU frames of stubs/Modbus.cs over TCP on 127.0.0.1 from a register map: identity, live data,
// clock, batch and alarm blocks, scale and offset, error flags, and the log memory, whose readings it
// generates from its clock, the batch start and the interval.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.gtek.modbus.util;

namespace LoggerSimulator
{
    public class Simulator
    {
        public const int BATCH = 48, ALARMS = 102, SCALE = 40, FACTORY = 32, RESTORE = 176, STOP = 184, CURRENT = 200, CLOCK = 208, ERRORS = 257;
        public const int CAPACITY = 50000, FIRST_RECORD = 256, RECORD_BYTES = 8;

        public string ProductCode = "411040", SerialNumber = "LM000001", Version = "V2.00";
        public double Temperature = 23.5, Humidity = 45.0, Battery = 3.55;

        private readonly byte[] registers = new byte[600 * 2];
        private readonly object locker = new object();
        // The clock keeps the time of its batch's zone (93, India Standard Time, UTC+05:30), as a
        // logger set up there does.
        private TimeSpan clockOffset = TimeSpan.FromMinutes(330) - TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        private TcpListener listener;

        /// <summary>
        /// A logger with a finished batch of the given number of one-minute readings, started at the
        /// given minute (by default so that the last reading is a minute ago).
        /// </summary>
        public Simulator(int readings, DateTime? batchStart = null)
        {
            short[] defaults = { 0, 1000, 0, 1000 };
            for (int i = 0; i < 4; i++)
            {
                Put(SCALE * 2 + 2 * i, BitConverter.GetBytes(defaults[i]));
                Put(FACTORY * 2 + 2 * i, BitConverter.GetBytes(defaults[i]));
            }
            DateTime now = Now();
            DateTime start = batchStart ?? new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(-readings - 1);
            byte[] batch = new byte[46];
            Encoding.ASCII.GetBytes("Batch0001 Operator1 ").CopyTo(batch, 0);
            Bcd(start).CopyTo(batch, 20);
            Bcd(start.AddMinutes(Math.Max(readings - 1, 0))).CopyTo(batch, 28);
            BitConverter.GetBytes((short)60).CopyTo(batch, 36);
            BitConverter.GetBytes(readings).CopyTo(batch, 38);
            batch[44] = 93;
            batch[45] = 0xFF;
            Put(BATCH * 2, batch);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];
            string value;
            Simulator simulator = new Simulator(int.Parse(options.TryGetValue("readings", out value) ? value : "10"));
            if (options.TryGetValue("product", out value)) simulator.ProductCode = value;
            if (options.TryGetValue("serial", out value)) simulator.SerialNumber = value;
            if (options.TryGetValue("version", out value)) simulator.Version = value;
            simulator.Start(int.Parse(options.TryGetValue("port", out value) ? value : "5020"));
            Console.WriteLine("Logger " + simulator.ProductCode + " " + simulator.SerialNumber + " listening on 127.0.0.1:" + simulator.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte[] head = Read(stream, 2);
                        byte function = head[1];
                        byte[] body = ReadBody(stream, function);
                        byte[] crc = Read(stream, 2);
                        byte[] frame = Join(head, body);
                        ushort expected = modbus.Crc16(frame, frame.Length);
                        if (crc[0] != (byte)expected || crc[1] != (byte)(expected >> 8))
                            continue;
                        byte[] reply;
                        lock (locker)
                        {
                            try { reply = Join(head, Answer(function, body)); }
                            catch (ArgumentException) { reply = new byte[] { head[0], (byte)(function | 0x80), 2 }; }
                            catch (NotSupportedException) { reply = new byte[] { head[0], (byte)(function | 0x80), 1 }; }
                        }
                        reply = modbus.WithCrc(reply);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>The request after the function code, as long as the Modbus function defines it.</summary>
        private static byte[] ReadBody(NetworkStream stream, byte function)
        {
            switch (function)
            {
                case 0x03: case 0x06: return Read(stream, 4);
                case 0x2B: return Read(stream, 3);
                // This stub reads Read File Record as one fixed 8-byte request: byte count,
                // reference type, file, record and length. The Modbus function allows several
                // sub-requests in one request, and this stub reads only the first.
                case 0x14: return Read(stream, 8);
                case 0x41: return new byte[0];
                case 0x10:
                    byte[] head = Read(stream, 5);
                    return Join(head, Read(stream, head[4]));
                default: throw new IOException("Unknown function " + function);
            }
        }

        private byte[] Answer(byte function, byte[] body)
        {
            if (function == 0x10)
            {
                int start = Word(body, 0), count = Word(body, 2);
                byte[] data = new byte[count * 2];
                Array.Copy(body, 5, data, 0, data.Length);
                Write(start, data);
                return new[] { body[0], body[1], body[2], body[3] };
            }
            switch (function)
            {
                case 0x03:
                    byte[] values = ReadRegisters(Word(body, 0), Word(body, 2));
                    return Join(new[] { (byte)values.Length }, values);
                case 0x06:
                    Write(Word(body, 0), new[] { body[2], body[3] });
                    return body;
                case 0x14:
                    byte[] records = ReadLog(Word(body, 2) * 10000 + Word(body, 4), Word(body, 6));
                    return Join(new[] { (byte)(records.Length + 2), (byte)(records.Length + 1), (byte)6 }, records);
                case 0x2B:
                    return Identity();
                case 0x41:
                    byte[] text = Encoding.ASCII.GetBytes(string.Format("Ramp test passed: {0:0.00} C, {1:0.00} %RH, {2:0.00} V", LiveTemperature(), Humidity, Battery));
                    return Join(new[] { (byte)text.Length }, text);
                default:
                    throw new NotSupportedException();
            }
        }

        private byte[] Identity()
        {
            string[] objects = { "LittleMaster", ProductCode, Version, SerialNumber, "2", "65536", "360", "320", "280", "5000", "-2000", "10000", "0" };
            int[] ids = { 0, 1, 2, 0x80, 0x81, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89 };
            // This stub ignores the read-device-ID code and the object id in the request: every
            // one of the 13 objects is sent in one reply marked as having no more to follow. The
            // Modbus function instead answers with the requested category, starting from the
            // requested object.
            List<byte> reply = new List<byte> { 0x0E, 0x01, 0x01, 0x00, 0x00, (byte)objects.Length };
            for (int i = 0; i < objects.Length; i++)
            {
                reply.Add((byte)ids[i]);
                reply.Add((byte)objects[i].Length);
                reply.AddRange(Encoding.ASCII.GetBytes(objects[i]));
            }
            return reply.ToArray();
        }

        private byte[] ReadRegisters(int start, int count)
        {
            if (start + count > registers.Length / 2)
                throw new ArgumentException();
            if (start == CURRENT)
            {
                short[] live = { (short)Math.Round(LiveTemperature() * 100), (short)Math.Round(ProductCode[2] == '1' ? Humidity * 100 : 0), (short)Math.Round(Battery * 100), (short)Math.Round((LiveTemperature() * 1.8 + 32) * 100) };
                for (int i = 0; i < 4; i++)
                    Put(CURRENT * 2 + 2 * i, BitConverter.GetBytes(live[i]));
            }
            if (start == CLOCK)
                Put(CLOCK * 2, Bcd(Now()));
            byte[] data = new byte[count * 2];
            Array.Copy(registers, start * 2, data, 0, data.Length);
            return data;
        }

        private void Write(int start, byte[] data)
        {
            if (start * 2 + data.Length > registers.Length)
                throw new ArgumentException();
            switch (start)
            {
                case CLOCK:
                    clockOffset = Time(data, 0) - DateTime.Now;
                    return;
                case STOP:
                    Put(BATCH * 2 + 28, Bcd(Now()));
                    return;
                case RESTORE:
                    Put(SCALE * 2, Get(FACTORY * 2, 8));
                    return;
            }
            Put(start * 2, data);
        }

        /// <summary>The live temperature after the scale and offset written to register 40.</summary>
        private double LiveTemperature()
        {
            return Temperature * BitConverter.ToInt16(registers, SCALE * 2 + 2) / 1000.0 + BitConverter.ToInt16(registers, SCALE * 2) / 100.0;
        }

        /// <summary>
        /// Log memory from a register index: readings from the batch start every interval up to the
        /// stop time or the clock, whichever is first, at most CAPACITY of them; 0xFF after them.
        /// </summary>
        private byte[] ReadLog(int register, int count)
        {
            byte[] batch = Get(BATCH * 2, 46);
            DateTime start = Time(batch, 20), stop = Time(batch, 28), now = Now();
            int interval = BitConverter.ToInt16(batch, 36);
            long logged = (Min(stop, now).Ticks - start.Ticks) / TimeSpan.TicksPerSecond / interval + 1;
            logged = Math.Max(0, Math.Min(logged, CAPACITY));
            byte[] data = new byte[count * 2];
            for (int i = 0; i < data.Length; i++)
            {
                long offset = (register - FIRST_RECORD) * 2L + i;
                long reading = offset / RECORD_BYTES;
                data[i] = offset < 0 || reading >= logged ? (byte)0xFF : Record(start.AddSeconds(reading * interval), reading)[offset % RECORD_BYTES];
            }
            return data;
        }

        private byte[] Record(DateTime time, long reading)
        {
            byte[] record = new byte[RECORD_BYTES];
            record[0] = 0x4E;
            Array.Copy(Bcd(time), 1, record, 1, 3);
            BitConverter.GetBytes((short)(2000 + reading % 50 * 10)).CopyTo(record, 4);
            BitConverter.GetBytes((short)(ProductCode[2] == '1' ? 4000 + reading % 30 * 50 : 0)).CopyTo(record, 6);
            return record;
        }

        private DateTime Now() { return DateTime.Now + clockOffset; }

        private static DateTime Min(DateTime a, DateTime b) { return a < b ? a : b; }

        /// <summary>The logger's clock format: 00 DD MM YY hh mm ss WW in BCD.</summary>
        public static byte[] Bcd(DateTime t)
        {
            int[] values = { 0, t.Day, t.Month, t.Year % 100, t.Hour, t.Minute, t.Second, (int)t.DayOfWeek };
            byte[] b = new byte[8];
            for (int i = 0; i < 8; i++)
                b[i] = (byte)(values[i] / 10 << 4 | values[i] % 10);
            return b;
        }

        private static DateTime Time(byte[] b, int at)
        {
            Func<int, int> n = i => (b[at + i] >> 4) * 10 + (b[at + i] & 0x0F);
            return new DateTime(2000 + n(3), n(2), n(1), n(4), n(5), n(6));
        }

        private void Put(int at, byte[] data) { Array.Copy(data, 0, registers, at, data.Length); }

        private byte[] Get(int at, int count)
        {
            byte[] data = new byte[count];
            Array.Copy(registers, at, data, 0, count);
            return data;
        }

        private static int Word(byte[] b, int at) { return b[at] << 8 | b[at + 1]; }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("closed");
                read += n;
            }
            return buffer;
        }

        private static byte[] Join(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] part in parts)
                all.AddRange(part);
            return all.ToArray();
        }
    }
}
