/*
 * Implements the MD5 block hash over char arrays holding byte values. init loads the four starting
 * words, update buffers input in 64-byte blocks and runs transform on each full one, and md5final
 * pads the message and appends its bit length so the last block is processed. The running state
 * lives in lngState and the bit count in lngByteCount, so the calls on one instance must go init,
 * then update as often as needed, then md5final.
 */
using System;

using UnityEngine;


namespace MD5 {
 public partial class MD5 {
   /// <summary>
   /// Left-rotate amounts, four per round, applied in step order.
   /// </summary>
   static ulong S11 = 7;
   static ulong S12 = 12;
   static ulong S13 = 17;
   static ulong S14 = 22;
   static ulong S21 = 5;
   static ulong S22 = 9;
   static ulong S23 = 14;
   static ulong S24 = 20;
   static ulong S31 = 4;
   static ulong S32 = 11;
   static ulong S33 = 16;
   static ulong S34 = 23;
   static ulong S41 = 6;
   static ulong S42 = 10;
   static ulong S43 = 15;
   static ulong S44 = 21;
   
  
   /// <summary>
   /// Padding source: a 0x80 byte then zeros; md5final passes only as many as it needs.
   /// </summary>
   static char[] pad=new char[64]{(char)0x80,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,
                  (char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,
                  (char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0,(char)0};
                  
                  
   // these are for the byte operations
   char[] bytBuffer=new char[64];
   /// <summary>
   /// transform and init use entries 0 to 3.
   /// </summary>
   ulong[] lngState = new ulong[6];
   /// <summary>
   /// Counts bits, not bytes; shifting right by 3 and masking with 0x3F gives the buffer fill.
   /// </summary>
   ulong lngByteCount=0;
   
   /// <summary>
   /// Processes one 64-byte block into lngState. The FF/GG/HH/II calls pass a by ref, so each
   /// step updates a, b, c or d in turn.
   /// </summary>
   static void transform(ulong[] lngState,char[] bytBlock) {
     ulong[] a = new ulong[4];
     ulong[] b = new ulong[4];
     ulong[] c = new ulong[4];
     ulong[] d = new ulong[4];
     // x receives the 16 words decoded from the block.
     ulong[] x = new ulong[16];
    
     // copy the first state to these vars
     a[0]=lngState[0];
     b[0]=lngState[1];
     c[0]=lngState[2];
     d[0]=lngState[3];
    
    
     decode(x,bytBlock,64);
    
     //round 1
     // let [abcd k s i] denote the operation
     // a = b + ((a + F(b,c,d) + x[k] + T[i]) <<< s
     FF(ref a[0], b[0], c[0], d[0], x[0], S11, 0xd76aa478); // 1
     // The updated variable cycles a, d, c, b while the other three rotate through the arguments,
     // so each step sees the newest values.
     FF(ref d[0], a[0], b[0], c[0], x[1], S12, 0xe8c7b756); // 2
     FF(ref c[0], d[0], a[0], b[0], x[2], S13, 0x242070db); // 3
     FF(ref b[0], c[0], d[0], a[0], x[3], S14, 0xc1bdceeeL); // 4
     FF(ref a[0], b[0], c[0], d[0], x[4], S11, 0xf57c0fafL); // 5
     FF(ref d[0], a[0], b[0], c[0], x[5], S12, 0x4787c62aL); // 6
     FF(ref c[0], d[0], a[0], b[0], x[6], S13, 0xa8304613L); // 7
     FF(ref b[0], c[0], d[0], a[0], x[7], S14, 0xfd469501L); // 8
     FF(ref a[0], b[0], c[0], d[0], x[8], S11, 0x698098d8L); // 9
     FF(ref d[0], a[0], b[0], c[0], x[9], S12, 0x8b44f7afL); // 10
     FF(ref c[0], d[0], a[0], b[0], x[10], S13, 0xffff5bb1L); // 11
     FF(ref b[0], c[0], d[0], a[0], x[11], S14, 0x895cd7beL); // 12
     FF(ref a[0], b[0], c[0], d[0], x[12], S11, 0x6b901122L); // 13
     FF(ref d[0], a[0], b[0], c[0], x[13], S12, 0xfd987193L); // 14
     FF(ref c[0], d[0], a[0], b[0], x[14], S13, 0xa679438eL); // 15
     FF(ref b[0], c[0], d[0], a[0], x[15], S14, 0x49b40821L); // 16
    
     //round 2
     GG(ref a[0], b[0], c[0], d[0], x[1], S21, 0xf61e2562L); // 17
     // Round 2 reads words 1, 6, 11, 0, ..., each five past the last, modulo 16.
     GG(ref d[0], a[0], b[0], c[0], x[6], S22, 0xc040b340L); // 18
     GG(ref c[0], d[0], a[0], b[0], x[11], S23, 0x265e5a51L); // 19
     GG(ref b[0], c[0], d[0], a[0], x[0], S24, 0xe9b6c7aaL); // 20
     GG(ref a[0], b[0], c[0], d[0], x[5], S21, 0xd62f105dL); // 21
     GG(ref d[0], a[0], b[0], c[0], x[10], S22, 0x2441453L); // 22
     GG(ref c[0], d[0], a[0], b[0], x[15], S23, 0xd8a1e681L); // 23
     GG(ref b[0], c[0], d[0], a[0], x[4], S24, 0xe7d3fbc8L); // 24
     GG(ref a[0], b[0], c[0], d[0], x[9], S21, 0x21e1cde6L); // 25
     GG(ref d[0], a[0], b[0], c[0], x[14], S22, 0xc33707d6L); // 26
     GG(ref c[0], d[0], a[0], b[0], x[3], S23, 0xf4d50d87L); // 27
     GG(ref b[0], c[0], d[0], a[0], x[8], S24, 0x455a14edL); // 28
     GG(ref a[0], b[0], c[0], d[0], x[13], S21, 0xa9e3e905L); // 29
     GG(ref d[0], a[0], b[0], c[0], x[2], S22, 0xfcefa3f8L); // 30
     GG(ref c[0], d[0], a[0], b[0], x[7], S23, 0x676f02d9L); // 31
     GG(ref b[0], c[0], d[0], a[0], x[12], S24, 0x8d2a4c8aL); // 32
    
     //round 3
     HH(ref a[0], b[0], c[0], d[0], x[5], S31, 0xfffa3942L); // 33
     // Round 3 starts at word 5 and steps by 3 modulo 16.
     HH(ref d[0], a[0], b[0], c[0], x[8], S32, 0x8771f681L); // 34
     HH(ref c[0], d[0], a[0], b[0], x[11], S33, 0x6d9d6122L); // 35
     HH(ref b[0], c[0], d[0], a[0], x[14], S34, 0xfde5380cL); // 36
     HH(ref a[0], b[0], c[0], d[0], x[1], S31, 0xa4beea44L); // 37
     HH(ref d[0], a[0], b[0], c[0], x[4], S32, 0x4bdecfa9L); // 38
     HH(ref c[0], d[0], a[0], b[0], x[7], S33, 0xf6bb4b60L); // 39
     HH(ref b[0], c[0], d[0], a[0], x[10], S34, 0xbebfbc70L); // 40
     HH(ref a[0], b[0], c[0], d[0], x[13], S31, 0x289b7ec6L); // 41
     HH(ref d[0], a[0], b[0], c[0], x[0], S32, 0xeaa127faL); // 42
     HH(ref c[0], d[0], a[0], b[0], x[3], S33, 0xd4ef3085L); // 43
     HH(ref b[0], c[0], d[0], a[0], x[6], S34, 0x4881d05L); // 44
     HH(ref a[0], b[0], c[0], d[0], x[9], S31, 0xd9d4d039L); // 45
     HH(ref d[0], a[0], b[0], c[0], x[12], S32, 0xe6db99e5L); // 46
     HH(ref c[0], d[0], a[0], b[0], x[15], S33, 0x1fa27cf8L); // 47
     HH(ref b[0], c[0], d[0], a[0], x[2], S34, 0xc4ac5665L); // 48
    
     //round 4
     II(ref a[0], b[0], c[0], d[0], x[0], S41, 0xf4292244L); // 49
     // Round 4 starts at word 0 and steps by 7 modulo 16.
     II(ref d[0], a[0], b[0], c[0], x[7], S42, 0x432aff97L); // 50
     II(ref c[0], d[0], a[0], b[0], x[14], S43, 0xab9423a7L); // 51
     II(ref b[0], c[0], d[0], a[0], x[5], S44, 0xfc93a039L); // 52
     II(ref a[0], b[0], c[0], d[0], x[12], S41, 0x655b59c3L); // 53
     II(ref d[0], a[0], b[0], c[0], x[3], S42, 0x8f0ccc92L); // 54
     II(ref c[0], d[0], a[0], b[0], x[10], S43, 0xffeff47dL); // 55
     II(ref b[0], c[0], d[0], a[0], x[1], S44, 0x85845dd1L); // 56
     II(ref a[0], b[0], c[0], d[0], x[8], S41, 0x6fa87e4fL); // 57
     II(ref d[0], a[0], b[0], c[0], x[15], S42, 0xfe2ce6e0L); // 58
     II(ref c[0], d[0], a[0], b[0], x[6], S43, 0xa3014314L); // 59
     II(ref b[0], c[0], d[0], a[0], x[13], S44, 0x4e0811a1L); // 60
     II(ref a[0], b[0], c[0], d[0], x[4], S41, 0xf7537e82L); // 61
     II(ref d[0], a[0], b[0], c[0], x[11], S42, 0xbd3af235L); // 62
     II(ref c[0], d[0], a[0], b[0], x[2], S43, 0x2ad7d2bbL); // 63
     II(ref b[0], c[0], d[0], a[0], x[9], S44, 0xeb86d391L); // 64
     
     // The block's result is added to the running state, so each block builds on the one before.
     lngState[0] += a[0];
     lngState[1] += b[0];
     lngState[2] += c[0];
     lngState[3] += d[0];
     
     // zero out the state
     a[0]=0;
     b[0]=0;
     c[0]=0;
     d[0]=0;
     
   }
   
   public void update(char[] bytInput,ulong lngLen) {
     // compute number of bytes mod 64 (we store them as a buffer in case we get
     // passed dribs)
    
     ulong lngIndex=((lngByteCount >> 3) & 0x3F);
     
     // The count is kept in bits: len<<3 is added to it.
     lngByteCount=lngByteCount+(lngLen << 3);
    
     // Bytes still free in the buffer: 36 buffered bytes leave 28.
     ulong lngPartLen=64 - lngIndex;
     ulong i=0;
     long lngBuffLen=(long)lngLen;
     // do loop
     if(lngLen >= lngPartLen) {
        // Example: 36 buffered and 100 new bytes: 28 fill the buffer, bytes 28 to 91 go as one
        // direct block, and the last 8 start a new buffer at index 0.
        Array.Copy(bytInput,0,bytBuffer,(int)lngIndex,(int)lngPartLen);
        transform(lngState,bytBuffer); 
        // i + 63 < lngLen means a whole 64-byte block remains from i.
        for(i=lngPartLen;i+ 64 - 1 < lngLen; i+= 64) {
          Array.Copy(bytInput,(int)i,bytBuffer,0,64);
          transform(lngState,bytBuffer);
        }
        lngIndex=0;
     }
    else{
        // Input too short to fill the buffer is appended at lngIndex from its start.
        i=0;
     }
     // A zero length copies nothing.
     if(lngBuffLen>0)
        Array.Copy(bytInput,(int)i,bytBuffer,(int)lngIndex,(int)lngLen-(int)i);
   }
   
   public void md5final() {
     char[] bits=new char[8];
     ulong lngIndex,lngPadLen;
    
     // The length is encoded before padding, because the update calls below increase lngByteCount.
     encode(bits,lngByteCount,8);
    
     lngIndex=((lngByteCount >> 3) & 0x3f);
     // Pads to 56 bytes mod 64, leaving room for the 8-byte length: 36 buffered gives 20, 60 gives
     // 60 and 56 gives a full 64.
     lngPadLen=(lngIndex < 56) ? (56 - lngIndex) : 120 - lngIndex;
     update(pad,lngPadLen);
    
     // The 8 length bytes complete the final block, which update then transforms.
     update(bits,8);
   }
   
   public void init() {
     lngByteCount=0;
    
     // The standard MD5 starting words; init must run before the first update of each message.
     lngState[0]=0x67452301;
     lngState[1]=0xefcdab89;
     lngState[2]=0x98badcfe;
     lngState[3]=0x10325476;
   }
  }
}
