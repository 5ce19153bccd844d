// Stand-in for the radio library (Mototrbo): its byte helper.
using System;

namespace Motorola
{
    public static class Util
    {
        /// <summary>
        /// Returns a copy of the bytes in reverse order (little-endian to big-endian and back).
        /// </summary>
        public static byte[] ReverseBytes(byte[] bytes)
        {
            var reversed = (byte[])bytes.Clone();
            Array.Reverse(reversed);
            return reversed;
        }
    }
}
