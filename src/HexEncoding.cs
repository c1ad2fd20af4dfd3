using System;
using System.Text;

namespace LMView
{
    /// <summary>
    /// Hex text and bytes, two hex digits a byte: the form of the logger's BCD dates and times.
    /// </summary>
    public static class HexEncoding
    {
        /// <summary>The bytes of a hex string; a character that is not a hex digit is skipped and counted.</summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            StringBuilder digits = new StringBuilder();
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c))
                    digits.Append(c);
                else
                    discarded++;
            }
            if (digits.Length % 2 == 1)
            {
                digits.Length--;
                discarded++;
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            return bytes;
        }

        public static string ToString(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
