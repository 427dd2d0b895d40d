/*
 * Packs and unpacks payload numbers. Shorts are converted here two bytes at a time, and floats are
 * passed on to Parser.
 */
using System;
using Norremex.Meditate.MA1.Struct;

namespace Norremex.Communication
{
    /// <summary>
    /// Payload packing: little-endian, two bytes a short.
    /// </summary>
    public static class Converter
    {
        public static byte[] ShortArrayToByteArray(short[] values)
        {
            byte[] data = new byte[values.Length * 2];
            for (int i = 0; i < values.Length; i++)
            {
                // The cast keeps the low byte. For example, -2 (0xFFFE) becomes FE FF.
                data[i * 2] = (byte)values[i];
                data[i * 2 + 1] = (byte)(values[i] >> 8);
            }
            return data;
        }

        public static short[] ByteArrayToShortArray(byte[] data)
        {
            // An odd final byte is ignored, so 5 bytes give 2 shorts.
            short[] values = new short[data.Length / 2];
            for (int i = 0; i < values.Length; i++)
                values[i] = (short)(data[i * 2] | (data[i * 2 + 1] << 8));
            return values;
        }

        public static byte[] FloatArrayToByteArray(float[] values)
        {
            return Parser.parseFloatArrayToByteArray(values);
        }
    }
}
