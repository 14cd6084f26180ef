using System;

namespace MD5 {
 /// <summary>
 /// The round steps and the byte packing of MD5.
 /// </summary>
 public partial class MD5 {
   static ulong RotateLeft(ulong x, ulong s) {
     x &= 0xffffffff;
     return ((x << (int)s) | (x >> (32 - (int)s))) & 0xffffffff;
   }

   static void FF(ref ulong a, ulong b, ulong c, ulong d, ulong x, ulong s, ulong ac) {
     a = RotateLeft(a + ((b & c) | (~b & d)) + x + ac, s) + b;
   }

   static void GG(ref ulong a, ulong b, ulong c, ulong d, ulong x, ulong s, ulong ac) {
     a = RotateLeft(a + ((b & d) | (c & ~d)) + x + ac, s) + b;
   }

   static void HH(ref ulong a, ulong b, ulong c, ulong d, ulong x, ulong s, ulong ac) {
     a = RotateLeft(a + (b ^ c ^ d) + x + ac, s) + b;
   }

   static void II(ref ulong a, ulong b, ulong c, ulong d, ulong x, ulong s, ulong ac) {
     a = RotateLeft(a + (c ^ (b | ~d)) + x + ac, s) + b;
   }

   /// <summary>
   /// Packs len bytes of input into 32-bit words, low byte first.
   /// </summary>
   static void decode(ulong[] output, char[] input, int len) {
     for (int i = 0, j = 0; j < len; i++, j += 4)
       output[i] = (ulong)input[j] | ((ulong)input[j + 1] << 8) | ((ulong)input[j + 2] << 16) | ((ulong)input[j + 3] << 24);
   }

   /// <summary>
   /// Writes the low len bytes of input, low byte first.
   /// </summary>
   static void encode(char[] output, ulong input, int len) {
     for (int j = 0; j < len; j++)
       output[j] = (char)((input >> (8 * j)) & 0xff);
   }
 }
}
