using System;
using System.IO;
using System.Security.Cryptography;

namespace LMView
{
    /// <summary>
    /// Random-access access to a .lm file: big-endian numbers at any position, and the MD5 of
    /// bytes 16 to the end kept in bytes 0 to 15. Mode "rw" opens or creates without truncating;
    /// mode "r" opens the file only while checkMD5 reads it, so it keeps no lock.
    /// </summary>
    public class LittleMasterFile
    {
        private const int MD5_SIZE = 16;
        private readonly string path;
        private FileStream stream;

        public LittleMasterFile(string path, string mode)
        {
            this.path = path;
            if (mode == "rw")
                stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        public long getLength() { return stream.Length; }

        public void seek(long position) { stream.Position = position; }

        public short readShort()
        {
            byte[] b = new byte[2];
            stream.Read(b, 0, 2);
            return (short)((b[0] << 8) | b[1]);
        }

        public void writeShort(int value) { writeBigEndian(value, 2); }

        public void writeChar(char value) { writeBigEndian(value, 2); }

        public void writeLong(long value) { writeBigEndian(value, 8); }

        public void writeDouble(double value) { writeBigEndian(BitConverter.DoubleToInt64Bits(value), 8); }

        public void write(byte[] bytes) { stream.Write(bytes, 0, bytes.Length); }

        private void writeBigEndian(long value, int size)
        {
            byte[] b = new byte[size];
            for (int i = size - 1; i >= 0; i--, value >>= 8)
                b[i] = (byte)value;
            write(b);
        }

        /// <summary>Writes the MD5 of bytes 16 to the end at 0..15; the position is kept.</summary>
        public void writeMD5()
        {
            long position = stream.Position;
            byte[] md5 = hash(stream);
            stream.Position = 0;
            write(md5);
            stream.Position = position;
        }

        /// <summary>True when bytes 0..15 hold the MD5 of bytes 16 to the end.</summary>
        public bool checkMD5()
        {
            try
            {
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    if (file.Length < MD5_SIZE)
                        return false;
                    byte[] stored = new byte[MD5_SIZE];
                    file.Read(stored, 0, MD5_SIZE);
                    return Convert.ToBase64String(stored) == Convert.ToBase64String(hash(file));
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static byte[] hash(Stream file)
        {
            file.Position = MD5_SIZE;
            using (MD5 md5 = MD5.Create())
                return md5.ComputeHash(file);
        }

        public void close()
        {
            if (stream != null)
                stream.Close();
            stream = null;
        }
    }
}
