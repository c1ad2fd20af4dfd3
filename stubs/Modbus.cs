// Stand-in for the Modbus client library that LMView calls through refObject.objModbus (outside code
// that can't be had here). It builds Modbus RTU frames (slave address, function code, data, CRC-16)
// and sends them over a TCP connection to a logger, here the logger simulator in stubs/Simulator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace com.gtek.modbus.util
{
    /// <summary>The identity a logger reports to the Read Device Identification request.</summary>
    public struct DeviceIdentity
    {
        public string ProductCode;
        public string Version;
        public string SerialNumber;
        public int MaxChannel;
        public int MemorySize;
        public double BatteryVoltageHigh;
        public double BatteryVoltageMedium;
        public double BatteryVoltageLow;
        public double TemperatureHigh;
        public double TemperatureLow;
        public double RhHigh;
        public double RhLow;
    }

    public class modbus
    {
        /// <summary>Vendor function code of the logger's factory ramp test; the reply is ASCII text.</summary>
        public const byte RAMP_TEST_FUNCTION = 0x41;

        public DeviceIdentity structDeciceId_1;

        private readonly string host;
        private readonly int port;
        private readonly byte slave;
        private readonly int timeout;
        private readonly object locker = new object();
        private TcpClient client;

        public modbus(string host, int port, string slaveAddress, int timeout)
        {
            this.host = host;
            this.port = port;
            this.slave = byte.Parse(slaveAddress);
            this.timeout = timeout;
        }

        /// <summary>Reads the identity objects (function 0x2B, MEI type 0x0E, all objects).</summary>
        public void GetMEIInfo(string address)
        {
            byte[] reply = Transact(0x2B, new byte[] { 0x0E, 0x01, 0x00 });
            Dictionary<int, string> objects = new Dictionary<int, string>();
            int count = reply[5], i = 6;
            for (int n = 0; n < count; n++)
            {
                objects[reply[i]] = Encoding.ASCII.GetString(reply, i + 2, reply[i + 1]);
                i += 2 + reply[i + 1];
            }
            DeviceIdentity id = new DeviceIdentity();
            id.ProductCode = objects[1];
            id.Version = objects[2];
            id.SerialNumber = objects[0x80];
            id.MaxChannel = int.Parse(objects[0x81]);
            id.MemorySize = int.Parse(objects[0x82]);
            id.BatteryVoltageHigh = double.Parse(objects[0x83]);
            id.BatteryVoltageMedium = double.Parse(objects[0x84]);
            id.BatteryVoltageLow = double.Parse(objects[0x85]);
            id.TemperatureHigh = double.Parse(objects[0x86]);
            id.TemperatureLow = double.Parse(objects[0x87]);
            id.RhHigh = double.Parse(objects[0x88]);
            id.RhLow = double.Parse(objects[0x89]);
            structDeciceId_1 = id;
        }

        public byte[] readMultipleRegisters(ushort start, ushort count)
        {
            byte[] reply = Transact(0x03, Join(Word(start), Word(count)));
            byte[] data = new byte[reply[0]];
            Buffer.BlockCopy(reply, 1, data, 0, data.Length);
            return data;
        }

        public string WriteMultipleRegisters(ushort start, byte[] data)
        {
            byte[] values = data;
            if (values.Length % 2 == 1)
                Array.Resize(ref values, values.Length + 1);
            Transact(0x10, Join(Word(start), Word((ushort)(values.Length / 2)), new[] { (byte)values.Length }, values));
            return "OK";
        }

        public void WriteSingleRegister(ushort address, byte[] data)
        {
            Transact(0x06, Join(Word(address), new[] { data[0], data[1] }));
        }

        /// <summary>Function 0x14: the reply from index 0 is [length][sub length][reference type 6][data...].</summary>
        public byte[] readFileRecord(ushort file, ushort record, ushort count)
        {
            return Transact(0x14, Join(new byte[] { 7, 6 }, Word(file), Word(record), Word(count)));
        }

        public string RampTest()
        {
            byte[] reply = Transact(RAMP_TEST_FUNCTION, new byte[0]);
            return Encoding.ASCII.GetString(reply, 1, reply[0]);
        }

        public void closeCommPort()
        {
            lock (locker)
            {
                if (client != null)
                    client.Close();
                client = null;
            }
        }

        /// <summary>
        /// Sends one request and returns the reply's data (the bytes between the function code and
        /// the CRC). One request is on the line at a time.
        /// </summary>
        private byte[] Transact(byte function, byte[] data)
        {
            lock (locker)
            {
                try
                {
                    if (client == null)
                    {
                        client = new TcpClient();
                        client.ReceiveTimeout = timeout;
                        client.SendTimeout = timeout;
                        if (!client.ConnectAsync(host, port).Wait(timeout))
                            throw new IOException("No logger answers at " + host + ":" + port);
                    }
                    NetworkStream stream = client.GetStream();
                    byte[] frame = WithCrc(Join(new[] { slave, function }, data));
                    stream.Write(frame, 0, frame.Length);

                    List<byte> reply = new List<byte>(ReadExactly(stream, 2));
                    if (reply[0] != slave)
                        throw new IOException("Reply from slave " + reply[0]);
                    if (reply[1] == (function | 0x80))
                    {
                        reply.AddRange(ReadExactly(stream, 3));
                        CheckCrc(reply);
                        throw new IOException("Logger exception code " + reply[2] + " to function " + function);
                    }
                    if (reply[1] != function)
                        throw new IOException("Reply to function " + reply[1] + ", expected " + function);
                    ReadBody(stream, function, reply);
                    reply.AddRange(ReadExactly(stream, 2));
                    CheckCrc(reply);
                    return reply.GetRange(2, reply.Count - 4).ToArray();
                }
                catch (Exception e)
                {
                    if (client != null)
                        client.Close();
                    client = null;
                    throw e as IOException ?? new IOException(e.Message, e);
                }
            }
        }

        private static void ReadBody(NetworkStream stream, byte function, List<byte> reply)
        {
            switch (function)
            {
                case 0x06:
                case 0x10:
                    reply.AddRange(ReadExactly(stream, 4));
                    break;
                case 0x2B:
                    reply.AddRange(ReadExactly(stream, 6));
                    for (int n = 0; n < reply[7]; n++)
                    {
                        byte[] head = ReadExactly(stream, 2);
                        reply.AddRange(head);
                        reply.AddRange(ReadExactly(stream, head[1]));
                    }
                    break;
                default:
                    byte[] length = ReadExactly(stream, 1);
                    reply.AddRange(length);
                    reply.AddRange(ReadExactly(stream, length[0]));
                    break;
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("The logger closed the connection");
                read += n;
            }
            return buffer;
        }

        private static void CheckCrc(List<byte> frame)
        {
            ushort crc = Crc16(frame.ToArray(), frame.Count - 2);
            if (frame[frame.Count - 2] != (byte)crc || frame[frame.Count - 1] != (byte)(crc >> 8))
                throw new IOException("CRC error in the logger's reply");
        }

        public static byte[] WithCrc(byte[] frame)
        {
            ushort crc = Crc16(frame, frame.Length);
            return Join(frame, new[] { (byte)crc, (byte)(crc >> 8) });
        }

        /// <summary>Modbus CRC-16 (polynomial 0xA001, start 0xFFFF), sent low byte first.</summary>
        public static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        private static byte[] Word(ushort value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        private static byte[] Join(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] part in parts)
                all.AddRange(part);
            return all.ToArray();
        }
    }

    /// <summary>Stand-in for the library's trace log: appends a line to the named file.</summary>
    public static class GeneralUtility
    {
        public static void TraceService(string logFile, string text)
        {
            File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
        }
    }
}

namespace com.dalrodor.modbus.util
{
    /// <summary>Stand-in: the same trace log under the library's other name.</summary>
    public static class GeneralUtility
    {
        public static void TraceService(string logFile, string text)
        {
            com.gtek.modbus.util.GeneralUtility.TraceService(logFile, text);
        }
    }
}

namespace com.gtek.util
{
    /// <summary>Stand-in for the library's byte helper: a hex dump, two characters a byte.</summary>
    public static class ByteUtility
    {
        public static string ByteArrayToString(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", " ");
        }
    }
}
