// Wire primitives of the protocol: little-endian numbers, strings as an int32 byte length then UTF-8.
using System;
using System.Text;

namespace PrilaLio
{
	public class GameConnectUtil
	{
		//-----------------------------
		// 受信データの読み出し
		//-----------------------------
		public static byte d_byte2byte(byte[] pDat, int off, int size)
		{
			// checkSize runs before the read, so a field that would run past size throws
			// IndexOutOfRangeException instead of reading bytes beyond the valid data in a larger
			// buffer.
			checkSize(off, 1, size);
			return pDat[off];
		}

		public static short d_byte2short(byte[] pDat, int off, int size)
		{
			checkSize(off, 2, size);
			// The low byte comes first: the bytes 0x34, 0x12 give 0x1234, and the cast to short
			// turns 0xFF, 0xFF into -1.
			return (short)(pDat[off] | (pDat[off + 1] << 8));
		}

		public static int d_byte2int(byte[] pDat, int off, int size)
		{
			checkSize(off, 4, size);
			return pDat[off] | (pDat[off + 1] << 8) | (pDat[off + 2] << 16) | (pDat[off + 3] << 24);
		}

		/// 文字列の生成(len はバイト数)
		public static string mekeString(byte[] pDat, int off, int len)
		{
			// len is a byte count, such as the int32 prefix written by e_string2byte, not a
			// character count; size is not checked here.
			return Encoding.UTF8.GetString(pDat, off, len);
		}

		//-----------------------------
		// 送信データの書き込み(書き込んだバイト数を返す)
		//-----------------------------
		public static int e_byte2byte(byte[] pDat, int off, int size, byte val)
		{
			checkSize(off, 1, size);
			pDat[off] = val;
			return 1;
		}

		public static int e_short2byte(byte[] pDat, int off, int size, short val)
		{
			checkSize(off, 2, size);
			// The (byte) cast keeps only the low 8 bits, so writing 0x1234 stores 0x34 and then
			// 0x12.
			pDat[off] = (byte)val;
			pDat[off + 1] = (byte)(val >> 8);
			return 2;
		}

		public static int e_int2byte(byte[] pDat, int off, int size, int val)
		{
			checkSize(off, 4, size);
			pDat[off] = (byte)val;
			pDat[off + 1] = (byte)(val >> 8);
			pDat[off + 2] = (byte)(val >> 16);
			pDat[off + 3] = (byte)(val >> 24);
			return 4;
		}

		/// null は長さ 0 の文字列として書く
		public static int e_string2byte(byte[] pDat, int off, int size, string val)
		{
			byte[] str = (val == null) ? new byte[0] : Encoding.UTF8.GetBytes(val);
			// The prefix holds the UTF-8 byte count, not the character count: a string of one
			// three-byte character writes 3.
			e_int2byte(pDat, off, size, str.Length);
			// This runs after the prefix is written, so when the body does not fit, the four
			// prefix bytes at off are already in the buffer when the exception is thrown.
			checkSize(off + 4, str.Length, size);
			Array.Copy(str, 0, pDat, off + 4, str.Length);
			// The result counts the prefix and the body, so a caller can add it to off to reach
			// the next field.
			return 4 + str.Length;
		}

		/// off から len バイトが size に収まらなければ例外
		private static void checkSize(int off, int len, int size)
		{
			if (off < 0 || off + len > size) {
				throw new IndexOutOfRangeException("GameConnectUtil: " + off + "+" + len + " > " + size);
			}
		}
	}
}
